namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks a player, by account id, to be a friend.
    /// </summary>
    public class Cl2Rc_TryAddFriend : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryAddFriend; } }

        public class Request
        {
            public int m_id;
        }

        public class Response
        {
        }
    }
}
