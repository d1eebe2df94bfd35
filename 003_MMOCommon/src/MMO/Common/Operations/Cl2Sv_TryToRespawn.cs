namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks to respawn.
    /// </summary>
    public class Cl2Sv_TryToRespawn : Operation
    {
        public override EType Type { get { return EType.Cl2Sv_TryToRespawn; } }
    }
}
