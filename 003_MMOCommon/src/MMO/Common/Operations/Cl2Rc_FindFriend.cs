namespace MMO.Common.Operations
{
    /// <summary>
    /// Looks a player up to add as a friend.
    /// </summary>
    public class Cl2Rc_FindFriend : Operation
    {
        public override EType Type { get { return EType.S2Cl_FindFriend; } }
    }
}
