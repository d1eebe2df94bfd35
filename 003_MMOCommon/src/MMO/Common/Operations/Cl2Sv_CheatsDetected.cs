namespace MMO.Common.Operations
{
    /// <summary>
    /// Reports cheats found on the client.
    /// </summary>
    public class Cl2Sv_CheatsDetected : Operation
    {
        public override EType Type { get { return EType.Cl2Sv_CheatsDetected; } }
    }
}
