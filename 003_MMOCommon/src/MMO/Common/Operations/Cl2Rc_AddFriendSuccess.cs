namespace MMO.Common.Operations
{
    /// <summary>
    /// Accepts a friend request.
    /// </summary>
    public class Cl2Rc_AddFriendSuccess : Operation
    {
        public override EType Type { get { return EType.S2Cl_AddFriendSuccess; } }
    }
}
