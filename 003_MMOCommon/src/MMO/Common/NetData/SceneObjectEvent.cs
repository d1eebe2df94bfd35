using System.Collections.Generic;

namespace MMO.Common.NetData
{
    /// <summary>
    /// An event on a scene object.
    /// </summary>
    public class SceneObjectEvent
    {
        public int m_objectId;
        public Dictionary<byte, object> m_data;
    }
}
