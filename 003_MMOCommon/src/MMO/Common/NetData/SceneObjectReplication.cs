using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Replicated values of a scene object.
    /// </summary>
    public class SceneObjectReplication
    {
        public int m_objectId;
        public Dictionary<byte, object> m_data;
    }
}
