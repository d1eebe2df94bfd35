using System.Collections.Generic;
using MMO.Common.NetData;
using MMO.Client.Unity.World.Objects;

namespace MMO.Client.Unity.World
{
    /// <summary>
    /// The scene objects the server replicates, and the interactors alive in the world.
    /// </summary>
    public class Scene
    {
        private readonly NetGame m_game;

        public Dictionary<int, SceneObjectWrapper> Objects { get; private set; }
        public Dictionary<string, CreateInteractor> Interactors { get; private set; }

        public Scene(NetGame game)
        {
            m_game = game;
            Objects = new Dictionary<int, SceneObjectWrapper>();
            Interactors = new Dictionary<string, CreateInteractor>();
        }

        /// <summary>
        /// The first replication of an object adds it and tells the listener; later ones replace
        /// its data.
        /// </summary>
        public void OnReplicationEvent(SceneObjectReplication data)
        {
            SceneObjectWrapper so;
            bool bNew = !Objects.TryGetValue(data.m_objectId, out so);
            if (bNew)
            {
                so = new SceneObjectWrapper(data.m_objectId);
                Objects.Add(data.m_objectId, so);
            }
            so.Data = data.m_data;
            if (bNew)
                m_game.GameListener.OnSceneObjectAdded(so);
        }

        /// <summary>
        /// Events for objects not replicated yet are dropped.
        /// </summary>
        public void OnSceneObjectEvent(SceneObjectEvent data)
        {
            SceneObjectWrapper so;
            if (Objects.TryGetValue(data.m_objectId, out so) && so.OnEvent != null)
                so.OnEvent(so, data.m_data);
        }

        public void OnCreateInteractor(CreateInteractor data)
        {
            Interactors[data.m_interactorId] = data;
        }

        public void OnDestroyInteractor(DestroyInteractor data)
        {
            Interactors.Remove(data.m_interactorId);
        }
    }
}
