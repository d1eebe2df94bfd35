namespace MMO.Common.NetData
{
    /// <summary>
    /// An item was destroyed.
    /// </summary>
    public class ItemDestroyed
    {
        public string m_itemId;
        public byte m_itemType;
    }
}
