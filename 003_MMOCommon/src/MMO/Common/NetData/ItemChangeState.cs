namespace MMO.Common.NetData
{
    /// <summary>
    /// An item changed state. When it dies, m_killerId names the item that killed it.
    /// </summary>
    public class ItemChangeState
    {
        public string m_itemId;
        public byte m_itemType;
        /// <summary>An EItemStates.</summary>
        public int m_iNewState;
        /// <summary>An EItemStates.</summary>
        public int m_iOldState;
        public string m_killerId;
    }
}
