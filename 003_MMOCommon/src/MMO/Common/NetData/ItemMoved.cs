/*
 * Event data: the moved item's id, its type as a byte, its position and its rotation.
 */
namespace MMO.Common.NetData
{
    /// <summary>
    /// An item moved.
    /// </summary>
    public class ItemMoved
    {
        public string m_itemId;
        public byte m_itemType;
        public float m_positionX;
        public float m_positionY;
        public float m_positionZ;
        public float m_rotation;
    }
}
