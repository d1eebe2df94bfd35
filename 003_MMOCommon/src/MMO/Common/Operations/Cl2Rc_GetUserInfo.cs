namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for another player's info.
    /// </summary>
    public class Cl2Rc_GetUserInfo : Operation
    {
        public override EType Type { get { return EType.S2Cl_GetUserInfo; } }
    }
}
