using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// The changed properties of an item, with the new revision.
    /// </summary>
    public class ItemPropertiesChanged
    {
        public string m_itemId;
        public byte m_itemType;
        public int m_revisionId;
        /// <summary>Keyed by ItemFields.</summary>
        public Dictionary<byte, object> m_newValues;
    }
}
