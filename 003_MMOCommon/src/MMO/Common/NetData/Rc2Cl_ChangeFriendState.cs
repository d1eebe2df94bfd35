namespace MMO.Common.NetData
{
    /// <summary>
    /// A friend's name or online state changed; m_friend is set when they are a friend.
    /// </summary>
    public class Rc2Cl_ChangeFriendState
    {
        public int m_friendId;
        public string m_name;
        public bool m_online;
        public bool m_friend;
    }
}
