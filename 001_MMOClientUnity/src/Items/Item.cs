using System.Collections.Generic;
using UnityEngine;
using MMO.Common;
using MMO.Common.NetData;

namespace MMO.Client.Unity.Items
{
    /// <summary>
    /// An item of the game world as the server replicates it: position, look target, state, the
    /// properties with their revision, and the interest areas it is subscribed to and seen in.
    /// </summary>
    public abstract class Item
    {
        private readonly HashSet<byte> m_subscribedAreas = new HashSet<byte>();
        private readonly HashSet<byte> m_visibleAreas = new HashSet<byte>();

        public string Id { get; private set; }
        public EItemType Type { get; private set; }
        public NetGame Game { get; private set; }
        public abstract bool IsMine { get; }

        public Dictionary<byte, object> Property { get; private set; }
        public int PropertyRevision { get; private set; }
        /// <summary>
        /// Raised for each property the server sets or changes.
        /// </summary>
        public event System.Action<Item, ItemFields, object> PropertyChanged;

        public bool IsDestroyed { get; set; }
        public bool IsVisible { get { return m_visibleAreas.Count > 0; } }

        public Vector3 Position { get; private set; }
        public float Rotation { get; private set; }
        public Vector3 LookTarget { get; private set; }
        public EItemStates State { get; private set; }

        /// <summary>
        /// The team property, or -1 until it arrives.
        /// </summary>
        public virtual int Team
        {
            get
            {
                object team;
                if (Property.TryGetValue((byte)ItemFields.Team, out team))
                    return (int)team;
                return -1;
            }
        }

        protected Item(string id, EItemType type, NetGame game)
        {
            Id = id;
            Type = type;
            Game = game;
            Property = new Dictionary<byte, object>();
        }

        public void AddSubscribedInterestArea(byte areaId)
        {
            m_subscribedAreas.Add(areaId);
        }

        public void AddVisibleInterestArea(byte areaId)
        {
            m_visibleAreas.Add(areaId);
        }

        public bool RemoveSubscribedInterestArea(byte areaId)
        {
            return m_subscribedAreas.Remove(areaId);
        }

        public bool RemoveVisibleInterestArea(byte areaId)
        {
            return m_visibleAreas.Remove(areaId);
        }

        public void GetProperties()
        {
            Operations.GetProperties.SendRequest(Game, this, null);
        }

        public void Teleport(Vector3 vPos, float fRotation)
        {
            Position = vPos;
            Rotation = fRotation;
        }

        public void LookTo(Vector3 vTargetPos)
        {
            LookTarget = vTargetPos;
        }

        public void OnChangeState(EItemStates newState, EItemStates oldState)
        {
            State = newState;
        }

        /// <summary>
        /// A full property set: it replaces the old one, and the item becomes visible in every
        /// area it is subscribed to.
        /// </summary>
        public void OnSetPropertiesFromSv(Dictionary<byte, object> properties, int iRevision)
        {
            Property = new Dictionary<byte, object>();
            OnChangePropertiesFromSv(properties, iRevision);
            m_visibleAreas.UnionWith(m_subscribedAreas);
        }

        public void OnChangePropertiesFromSv(Dictionary<byte, object> newValues, int iRevision)
        {
            PropertyRevision = iRevision;
            foreach (KeyValuePair<byte, object> pair in newValues)
            {
                Property[pair.Key] = pair.Value;
                if (PropertyChanged != null)
                    PropertyChanged(this, (ItemFields)pair.Key, pair.Value);
            }
        }

        public virtual bool RequestMove(Vector3 vTargetPos, Vector3 vControls, bool bMove)
        {
            return false;
        }

        public virtual bool RequestLookToPoint(Vector3 vTargetPos)
        {
            return false;
        }
    }

    /// <summary>
    /// Move is an extension, so that inside the item classes the name Move stays the operation.
    /// </summary>
    public static class ItemMoves
    {
        public static void Move(this Item item, ItemMoved data)
        {
            item.Teleport(new Vector3(data.m_positionX, data.m_positionY, data.m_positionZ), data.m_rotation);
        }
    }
}
