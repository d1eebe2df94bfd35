namespace MMO.Common
{
    /// <summary>
    /// A friend in the account's friend list.
    /// </summary>
    public class FriendInfo
    {
        public int id;
        public string name;
        public bool online;
    }
}
