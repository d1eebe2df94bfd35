namespace MMO.Common
{
    /// <summary>
    /// A daily bonus entry, registered as a custom type. It carries no values yet.
    /// </summary>
    public class DailyBonus
    {
    }
}
