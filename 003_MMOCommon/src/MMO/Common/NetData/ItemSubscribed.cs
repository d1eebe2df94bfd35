using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// An item came into one of the avatar's interest areas.
    /// </summary>
    public class ItemSubscribed
    {
        public string m_itemId;
        public byte m_itemType;
        /// <summary>The avatar that owns the item.</summary>
        public string m_avatarsItemId;
        public byte m_interestAreaId;
        public int m_propertiesRevision;
        public float m_positionX;
        public float m_positionY;
        public float m_positionZ;
        public float m_rotation;
        /// <summary>Keyed by ReplicationFields.</summary>
        public Dictionary<byte, object> m_replication;
    }
}
