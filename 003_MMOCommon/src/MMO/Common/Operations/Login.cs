/*
 * Defines the login operation's messages: a request carrying one guid string, and a response that
 * returns in one answer the account's id, token, name, type, balances, experience, items, friend
 * data, vehicle slots, chat-ban minutes and VIP expiry.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Logs in by device guid; the answer carries the whole account.
    /// </summary>
    public class Login : Operation
    {
        public override EType Type { get { return EType.Login; } }

        public class Request
        {
            public string m_guid;
        }

        public class Response
        {
            public int m_accountId;
            public string m_token;
            public string m_userName;
            public int m_accountType;
            public int m_golds;
            public int m_money;
            public int m_xp;
            public SItemInfo[] m_items;
            public int[] m_friendIds;
            public string[] m_friendNames;
            public bool[] m_friendsOnline;
            public int[] m_vehicleSlots;
            public int m_chatBannedMinutes;
            /// <summary>DateTime ticks, UTC.</summary>
            public long m_vipExpires;
        }
    }
}
