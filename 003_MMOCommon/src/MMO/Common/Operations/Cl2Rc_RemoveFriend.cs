namespace MMO.Common.Operations
{
    /// <summary>
    /// Removes a friend.
    /// </summary>
    public class Cl2Rc_RemoveFriend : Operation
    {
        public override EType Type { get { return EType.S2Cl_RemoveFriend; } }
    }
}
