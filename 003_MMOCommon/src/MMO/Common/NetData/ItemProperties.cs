using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// The full property set of an item, with its revision.
    /// </summary>
    public class ItemProperties
    {
        public string m_itemId;
        public byte m_itemType;
        public int m_revisionId;
        /// <summary>Keyed by ItemFields.</summary>
        public Dictionary<byte, object> m_properties;
    }
}
