namespace MMO.Common.NetData
{
    /// <summary>
    /// An item turned to look at a point.
    /// </summary>
    public class ItemLookToPoint
    {
        public string m_itemId;
        public byte m_itemType;
        public float m_fTargetX;
        public float m_fTargetY;
        public float m_fTargetZ;
    }
}
