namespace MMO.Common.NetData
{
    /// <summary>
    /// An item left one of the avatar's interest areas.
    /// </summary>
    public class ItemUnsubscribed
    {
        public string m_itemId;
        public byte m_itemType;
        public byte m_interestAreaId;
    }
}
