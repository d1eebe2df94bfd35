/*
 * Plain data for one chat message: sender account, channel, name, text, time string, message id,
 * account type and message kind.
 */
using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    public struct SChatMessage
    {
        public int m_iAccId;
        public int m_iChannelId;
        public string m_strName;
        public string m_strMessage;
        public string m_strTime;
        public int m_iMessageId;
        public int m_iAccountType;
        public EChatMessageType m_eType;
    }
}
