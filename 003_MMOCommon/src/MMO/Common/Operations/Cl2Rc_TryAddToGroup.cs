namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks a player, by account id, to join the group.
    /// </summary>
    public class Cl2Rc_TryAddToGroup : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryAddToGroup; } }

        public class Request
        {
            public int m_id;
        }

        public class Response
        {
        }
    }
}
