/*
 * Runs one game-server session. The peer delivers Photon callbacks here, and this class passes
 * them to the current IGameState, moving from Disconnected to WaitingForConnect to Connected as
 * the connection goes on. It keeps every world item in a map by type, then by id, and tells the
 * listener of each add and removal. It turns avatar deaths into kill reports and, at game end,
 * gives rewards to Rc and a score list to the listener. Update must run every frame, since it
 * pumps the peer and drives the state.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Client.Unity.GameStates;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.World;
using MMO.Client.Unity.World.Rules;

namespace MMO.Client.Unity
{
    /// <summary>
    /// The connection to one game server: hands every Photon callback to the current state and
    /// keeps the items of the world by type and id.
    /// </summary>
    public class NetGame : IPhotonPeerListener, IEventDataDb
    {
        private readonly IGameListener m_listener;
        private readonly Peer m_peer;
        private readonly int m_iVehicleId;
        /// <summary>
        /// Two-level map: the outer key is the item type and the inner key is the item id, so ids
        /// need only be unique within a type.
        /// </summary>
        private readonly Dictionary<EItemType, Dictionary<string, Item>> m_items = new Dictionary<EItemType, Dictionary<string, Item>>();
        private IGameState m_state;

        public IGameListener GameListener { get { return m_listener; } }
        public OpManager OpManager { get { return m_peer.OpManager; } }
        public Scene Scene { get; private set; }
        public MyItem Avatar { get; set; }
        /// <summary>
        /// m_state is never null once the constructor has run, because it ends with Disconnected.
        /// </summary>
        public GameState State { get { return m_state.State; } }

        /// <summary>
        /// The game enters the world with iVehicleId once connected.
        /// </summary>
        public NetGame(IGameListener listener, int iVehicleId)
        {
            m_listener = listener;
            m_iVehicleId = iVehicleId;
            m_peer = new Peer(this);
            Scene = new Scene(this);
            // The first SetState finds m_state null, so nothing is deactivated.
            SetState(Disconnected.Create(this));
        }

        public bool Connect(string strAddress)
        {
            // If the peer refuses the address, the state stays Disconnected and the caller gets
            // false.
            if (!m_peer.Connect(strAddress, "MMOGame"))
                return false;
            SetState(WaitingForConnect.Create(this));
            return true;
        }

        public void Update()
        {
            // Service comes first, so events and responses received this frame reach the state
            // before its OnUpdate.
            m_peer.Service();
            m_state.OnUpdate();
        }

        private void SetState(IGameState state)
        {
            // The old state is deactivated before the new one activates, so the two are never
            // active together.
            if (m_state != null)
                m_state.OnDeactivate();
            m_state = state;
            m_state.OnActivate();
        }

        public void SetConnected()
        {
            // The state changes before the listener hears of it and before EnterToWorld is sent;
            // the EnterToWorld handler later sets Avatar.
            SetState(Connected.Create(this));
            m_listener.OnConnect(this);
            Operations.EnterToWorld.SendRequest(this, m_iVehicleId, null);
        }

        public void SetDisconnected(StatusCode returnCode)
        {
            SetState(Disconnected.Create(this));
            m_listener.OnDisconnect(this, returnCode);
        }

        public bool RequestOperation(EType eType, IOperationHandler handler, System.Action<IOperationHandler, EOpRet> finishCallback, bool bReliable)
        {
            return m_peer.OpManager.RequestOperation(eType, handler, finishCallback, bReliable);
        }

        #region Items

        public bool TryGetItem(EItemType type, string strId, out Item item)
        {
            item = null;
            Dictionary<string, Item> items;
            // False when either the type or the id is unknown; item is then null.
            return m_items.TryGetValue(type, out items) && items.TryGetValue(strId, out item);
        }

        public void AddItem(Item item)
        {
            Dictionary<string, Item> items;
            if (!m_items.TryGetValue(item.Type, out items))
            {
                items = new Dictionary<string, Item>();
                m_items.Add(item.Type, items);
            }
            // An item with an id already stored under its type replaces the old one, and the
            // listener is still told of an addition.
            items[item.Id] = item;
            m_listener.OnItemAdded(this, item);
        }

        /// <summary>
        /// False when the item was not in the game.
        /// </summary>
        public bool RemoveItem(Item item)
        {
            Dictionary<string, Item> items;
            // The listener hears only of items that were really removed.
            if (!m_items.TryGetValue(item.Type, out items) || !items.Remove(item.Id))
                return false;
            m_listener.OnItemRemoved(this, item);
            return true;
        }

        #endregion

        /// <summary>
        /// Gives the local avatar's rewards to the reception, then reports the winner and every
        /// avatar's score to the listener.
        /// </summary>
        public void OnGameEnd(GameEnd data)
        {
            // Rewards go to Rc only when this session has a local avatar and an Rc instance
            // exists.
            if (Avatar != null && Rc.Instance != null)
                Rc.Instance.OnGameEnd(data, Avatar.Id);

            List<PlayerInfo> players = new List<PlayerInfo>();
            Dictionary<string, Item> avatars;
            // With no avatars known, the listener gets an empty list.
            if (m_items.TryGetValue(EItemType.Avatar, out avatars))
            {
                foreach (Item item in avatars.Values)
                {
                    AvatarItem avatar = (AvatarItem)item;
                    players.Add(new PlayerInfo() { m_strId = avatar.Id, m_strName = NameOf(avatar), m_iTeam = avatar.Team, m_iKills = avatar.KillsStats, m_iDeaths = avatar.DeathStats });
                }
            }
            m_listener.OnGameEnd(data.m_winnerTeam, players);
        }

        private static string NameOf(Item item)
        {
            object name;
            // A name missing from the item's properties falls back to its id.
            return item.Property.TryGetValue((byte)ItemFields.Name, out name) ? (string)name : item.Id;
        }

        private static bool IsAi(Item item)
        {
            object ai;
            // An item with no IsAi property counts as human.
            return item.Property.TryGetValue((byte)ItemFields.IsAi, out ai) && (bool)ai;
        }

        /// <summary>
        /// Only ItemChangeState is read here, for the kill info; the state handles every event.
        /// </summary>
        IEventHandler IEventDataDb.Instance(EDataType type)
        {
            if (type == EDataType.ItemChangeState)
                return new MMO.Common.NetData.EventHandler<ItemChangeState>(OnItemChangeState);
            // Every other data type gets no handler here.
            return null;
        }

        private void OnItemChangeState(ItemChangeState data)
        {
            Item target, killer;
            // Only a change into Dead from another state counts. For example, old state Alive and
            // new state Dead reports a kill, while Dead to Dead is ignored.
            if (data.m_iNewState != (int)EItemStates.Dead || data.m_iOldState == (int)EItemStates.Dead)
                return;
            // Both the victim and the killer must be avatars this game knows; a null killer id,
            // for example a death with no killer, reports nothing.
            if (!TryGetItem(EItemType.Avatar, data.m_itemId, out target) || data.m_killerId == null || !TryGetItem(EItemType.Avatar, data.m_killerId, out killer))
                return;
            m_listener.ShowKillInfo(this, NameOf(killer), NameOf(target), IsAi(killer), IsAi(target));
        }

        #region IPhotonPeerListener

        public void DebugReturn(DebugLevel level, string message)
        {
            if (m_listener.IsDebugLogEnabled)
                m_listener.LogDebug(this, level.ToString() + " : " + message);
        }

        public void OnEvent(EventData eventData)
        {
            // Every event goes to the state first. Only when the state returns true and the event
            // is ItemChangeState are the parameters read again through this class's IEventDataDb,
            // which calls OnItemChangeState.
            if (m_state.OnEventReceive(eventData) && eventData.Code == (byte)EDataType.ItemChangeState)
                Data.ReadData(this, eventData.Parameters).Exec();
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            m_state.OnOperationResponse(operationResponse);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            m_state.OnStatusChanged(statusCode);
        }

        #endregion
    }
}
