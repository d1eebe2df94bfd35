using System;
using System.Collections.Generic;

namespace MMO.Client.Unity.World.Objects
{
    /// <summary>
    /// A replicated scene object: its id, its last replicated data, and the handler for its events.
    /// </summary>
    public class SceneObjectWrapper
    {
        public int Id { get; private set; }
        public Dictionary<byte, object> Data { get; set; }
        public Action<SceneObjectWrapper, Dictionary<byte, object>> OnEvent;

        public SceneObjectWrapper(int id)
        {
            Id = id;
        }
    }
}
