namespace MMO.Common.Operations
{
    /// <summary>
    /// Bans a player from chat for some hours.
    /// </summary>
    public class Cl2Rc_ChatBan : Operation
    {
        public override EType Type { get { return EType.S2Cl_ChatBan; } }

        public class Request
        {
            public int m_channel;
            public string m_name;
            public string m_message;
            public int m_hours;
            public int m_accId;
        }

        public class Response
        {
        }
    }
}
