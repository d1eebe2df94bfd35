namespace MMO.Common.NetData
{
    /// <summary>
    /// A chat message in a channel.
    /// </summary>
    public class Rc2Cl_ChatMessage
    {
        public int m_messagerAccId;
        public int m_channelId;
        public string m_name;
        public string m_message;
        public int m_messageId;
        public int m_accountType;
        /// <summary>An EChatMessageType.</summary>
        public int m_messageType;
        /// <summary>Minutes since UTC midnight.</summary>
        public int m_time;
    }
}
