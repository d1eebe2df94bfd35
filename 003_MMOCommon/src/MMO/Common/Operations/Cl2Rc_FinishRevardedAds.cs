namespace MMO.Common.Operations
{
    /// <summary>
    /// Tells the reception a rewarded ad has finished.
    /// </summary>
    public class Cl2Rc_FinishRevardedAds : Operation
    {
        public override EType Type { get { return EType.S2Cl_FinishRevardedAds; } }
    }
}
