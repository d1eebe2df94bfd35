namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for the daily bonus list.
    /// </summary>
    public class Cl2Rc_GetDailyBonus : Operation
    {
        public override EType Type { get { return EType.S2Cl_GetDailyBonus; } }
    }
}
