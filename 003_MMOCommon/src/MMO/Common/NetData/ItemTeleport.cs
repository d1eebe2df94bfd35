namespace MMO.Common.NetData
{
    /// <summary>
    /// An item was put at a position.
    /// </summary>
    public class ItemTeleport
    {
        public string m_itemId;
        public byte m_itemType;
        public float m_fTargetX;
        public float m_fTargetY;
        public float m_fTargetZ;
        public float m_fRotation;
    }
}
