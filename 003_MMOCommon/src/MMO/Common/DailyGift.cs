namespace MMO.Common
{
    /// <summary>
    /// A daily gift entry, registered as a custom type. It carries no values yet.
    /// </summary>
    public class DailyGift
    {
    }
}
