/*
 * Runs the client while it is connected. Activation registers eleven operation handlers and
 * deactivation unregisters the same eleven by type, so the two lists must stay in step. An
 * incoming event is identified by its data-type parameter and checked against Instance. It is then
 * decoded by Data.ReadData, with this object as the event table, and executed. Most handler
 * methods look up the target item by type and id and ignore ids the game does not know; scene
 * events go to the game's Scene. Operation responses go to the operation manager, and five
 * disconnect statuses move the game to its disconnected state.
 */
using ExitGames.Client.Photon;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Common;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.World.Rules;

namespace MMO.Client.Unity.GameStates
{
    public class Connected : IGameState, IEventDataDb
    {
        /// <summary>
        /// Counts events and operation responses received since the last OnActivate, which resets
        /// it to zero.
        /// </summary>
        static int s_iCount = 0;
        public static string s_strClientLogin;
        public static string s_strClientPassword;

        NetGame         m_game;

        public static IGameState Create(NetGame game)
        {
            return new Connected(game);
        }

        public GameState State { get { return GameState.Connected; } }

        protected Connected(NetGame game)
        {
            m_game = game;
        }

        /// <summary>
        /// Each Register here has a matching UnRegister in OnDeactivate, so a new operation must be
        /// added to both methods.
        /// </summary>
        public void OnActivate()
        {
            m_game.OpManager.Register(new Operations.EnterToWorld());
            m_game.OpManager.Register(new Operations.Move());
            m_game.OpManager.Register(new Operations.LookToPoint());
            m_game.OpManager.Register(new Operations.TryAttack());
            m_game.OpManager.Register(new Operations.CreateExplosion());
            m_game.OpManager.Register(new Operations.GetProperties());
            m_game.OpManager.Register(new Operations.TryPickUp());
            m_game.OpManager.Register(new Operations.Cl2Sv_CheatsDetected());
            m_game.OpManager.Register(new Operations.Cl2Sv_TryToRespawn());
            m_game.OpManager.Register(new Operations.Cl2Sv_ChangeAiState());
            m_game.OpManager.Register(new Operations.Cl2Sv_TryToChangeVehicle());
            s_iCount = 0;
        }

        public void OnDeactivate()
        {
            m_game.OpManager.UnRegister(EType.EnterToWorld);
            m_game.OpManager.UnRegister(EType.Move);
            m_game.OpManager.UnRegister(EType.LookToPoint);
            m_game.OpManager.UnRegister(EType.TryAttack);
            m_game.OpManager.UnRegister(EType.CreateExplosion);
            m_game.OpManager.UnRegister(EType.GetProperties);
            m_game.OpManager.UnRegister(EType.TryPickUp);
            m_game.OpManager.UnRegister(EType.Cl2Sv_CheatsDetected);
            m_game.OpManager.UnRegister(EType.Cl2Sv_TryToRespawn);
            m_game.OpManager.UnRegister(EType.Cl2Sv_ChangeAiState);
            m_game.OpManager.UnRegister(EType.Cl2Sv_TryToChangeVehicle);
        }

        /// <summary>
        /// Maps an event data type to a new handler bound to one of this class's methods,
        /// allocating a handler on every call; a type not listed gives null, which OnEventReceive
        /// logs as an error.
        /// </summary>
        public IEventHandler Instance(EDataType type)
        {
            switch (type)
            {
                case EDataType.ItemSubscribed: return new EventHandler<ItemSubscribed>(OnEventItemSubscribed);
                case EDataType.ItemDestroyed: return new EventHandler<ItemDestroyed>(OnEventItemDestroyed);
                case EDataType.ItemUnsubscribed: return new EventHandler<ItemUnsubscribed>(OnEventItemUnsubscribed);
                case EDataType.ItemMoved: return new EventHandler<ItemMoved>(OnEventItemMoved);
                case EDataType.ItemLookToPoint: return new EventHandler<ItemLookToPoint>(OnEventItemLookToPoint);
                case EDataType.ItemChangeState: return new EventHandler<ItemChangeState>(OnEventItemChangeState);
                case EDataType.ItemTeleport: return new EventHandler<ItemTeleport>(OnEventItemTeleport);
                case EDataType.ItemProperties: return new EventHandler<ItemProperties>(OnEventItemProperties);
                case EDataType.ItemPropertiesChanged: return new EventHandler<ItemPropertiesChanged>(OnEventItemPropertiesChanged);
                case EDataType.SceneObjectReplication: return new EventHandler<SceneObjectReplication>(OnEventSceneObjectReplication);
                case EDataType.SceneObjectEvent: return new EventHandler<SceneObjectEvent>(OnEventSceneObjectEvent);
                case EDataType.CreateInteractor: return new EventHandler<CreateInteractor>(OnEventCreateInteractor);
                case EDataType.DestroyInteractor: return new EventHandler<DestroyInteractor>(OnEventDestroyInteractor);
                case EDataType.GameEnd: return new EventHandler<GameEnd>(OnEventGameEnd);
                case EDataType.Sv2Cl_SpentMoney: return new EventHandler<Sv2Cl_SpentMoney>(OnEvent_Sv2Cl_SpentMoney);
                case EDataType.WorldExited: return new EventHandler<WorldExited>(OnEvent_WorldExited);
            }
            return null;
        }

        public void OnUpdate()
        {
        }

        public bool OnEventReceive(EventData eventData)
        {
            s_iCount++;
            // The type code comes from the parameters, not from eventData.Code, and the unboxing
            // cast needs the value to be stored as a byte or it throws.
            EDataType evType = (EDataType)(byte)eventData.Parameters[(byte)EParameters.DataTypeCode];
            // This handler only serves to reject unknown types; the one that runs is the one
            // returned by Data.ReadData.
            IEventHandler handler = Instance(evType);
            if (handler == null)
            {
                m_game.GameListener.LogError(m_game, "Can't find handler for " + ((EDataType)eventData.Code).ToString());
                return false;
            }
            IEventHandler data = Data.ReadData(this, eventData.Parameters);
            if (data == null)
            {
                m_game.GameListener.LogError(m_game, "NET: Invalid reading event data! Event:" + ((EDataType)eventData.Code).ToString());
                return false;
            }
            // The event's own Exec result is returned, so true means the event was handled.
            return data.Exec();
        }

        public bool OnOperationResponse(OperationResponse operationResponse)
        {
            s_iCount++;
            // The op code and return code are cast straight to the shared enums, and the operation
            // manager routes the parameters to the handler registered for that type.
            return m_game.OpManager.OnOperationResponsed((EType)operationResponse.OperationCode, operationResponse.Parameters, (ReturnCode)operationResponse.ReturnCode);
        }

        public bool OnStatusChanged(StatusCode statusCode)
        {
            // Only disconnect-like statuses are handled; any other status returns false to show it
            // was not consumed.
            switch (statusCode)
            {
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.Disconnect:
                case StatusCode.Exception:
                    m_game.SetDisconnected(statusCode);
                    break;

                default:
                    return false;
            }
            return true;
        }

        void OnEventItemDestroyed(ItemDestroyed data)
        {
            Item item;
            // Destroy events for items the game does not hold are ignored.
            if (!m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
                return;

            // IsDestroyed records whether RemoveItem reported a removal.
            item.IsDestroyed = m_game.RemoveItem(item);
        }

        void OnEventItemSubscribed(ItemSubscribed data)
        {
            Item item;
            // A known item is updated in place, never created again.
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                // The local player's item gets the area as both subscribed and visible, with no
                // revision check and no teleport.
                if (item.IsMine)
                {
                    item.AddSubscribedInterestArea(data.m_interestAreaId);
                    item.AddVisibleInterestArea(data.m_interestAreaId);
                }
                else
                {
                    // Matching revisions mean the held properties are current. For example, both
                    // at 7 makes the area visible at once, while an event at 7 against an item at
                    // 6 adds it only as subscribed and asks for fresh properties.
                    if (data.m_propertiesRevision == item.PropertyRevision)
                    {
                        // добавляем видимую зону
                        item.AddSubscribedInterestArea(data.m_interestAreaId);
                        item.AddVisibleInterestArea(data.m_interestAreaId);
                    }
                    else
                    {
                        item.AddSubscribedInterestArea(data.m_interestAreaId);
                        // запрашиваем пропертей
                        item.GetProperties();
                    }
                    // Foreign items are snapped to the subscribed position even when they were
                    // already known.
                    Vector3 vPos = new Vector3(data.m_positionX, data.m_positionY, data.m_positionZ);
                    item.Teleport(vPos, data.m_rotation);

                }
                return;
            }

            // Only these three types produce an item, and the lines below need one; any other
            // type is dropped.
            switch ((EItemType)data.m_itemType)
            {
                case EItemType.Avatar: item = new ForeignItem(data.m_itemId, (EItemType)data.m_itemType, m_game, data.m_avatarsItemId, data.m_replication); break;
                case EItemType.Bullet: item = new Bullet(data.m_itemId, (EItemType)data.m_itemType, m_game, data.m_avatarsItemId, data.m_replication); break;
                case EItemType.Drop: item = new Drop(data.m_itemId, m_game, data.m_avatarsItemId, data.m_replication); break;
                default: return;
            }

            // A new item is positioned before AddItem and gets only a subscribed area, not a
            // visible one.
            Vector3 vPos2 = new Vector3(data.m_positionX, data.m_positionY, data.m_positionZ);
            item.Teleport(vPos2, data.m_rotation);
            m_game.AddItem(item);
            item.AddSubscribedInterestArea(data.m_interestAreaId);
            // Properties are requested only for an avatar.
            if ((EItemType)data.m_itemType == EItemType.Avatar)
                item.GetProperties();
        }

        void OnEventItemUnsubscribed(ItemUnsubscribed data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                // The visible area is dropped only when the subscribed area was actually removed.
                if (item.RemoveSubscribedInterestArea(data.m_interestAreaId))
                {
                    item.RemoveVisibleInterestArea(data.m_interestAreaId);
                }
                // Whatever areas remain, the item is then removed from the game.
                item.IsDestroyed = m_game.RemoveItem(item);
            }
        }

        void OnEventItemMoved(ItemMoved data)
        {
            Item item;
            // The whole event is passed on, so the item reads the movement fields itself.
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                item.Move(data);
            }
        }

        void OnEventItemLookToPoint(ItemLookToPoint data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                var vPos = new Vector3(data.m_fTargetX, data.m_fTargetY, data.m_fTargetZ);
                item.LookTo(vPos);
            }
        }

        void OnEventItemChangeState(ItemChangeState data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                // The new state is passed first and the old state second.
                item.OnChangeState((EItemStates)data.m_iNewState, (EItemStates)data.m_iOldState);
            }
        }

        void OnEventItemTeleport(ItemTeleport data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                var vPos = new Vector3(data.m_fTargetX, data.m_fTargetY, data.m_fTargetZ);
                item.Teleport(vPos, data.m_fRotation);
            }
        }

        void OnEventItemProperties(ItemProperties data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                // The revision id travels with the properties; OnEventItemSubscribed compares an
                // item's PropertyRevision with the event's revision.
                item.OnSetPropertiesFromSv(data.m_properties, data.m_revisionId);
            }
        }
        void OnEventItemPropertiesChanged(ItemPropertiesChanged data)
        {
            Item item;
            if (m_game.TryGetItem((EItemType)data.m_itemType, data.m_itemId, out item))
            {
                item.OnChangePropertiesFromSv(data.m_newValues, data.m_revisionId);
            }
        }

        void OnEventSceneObjectReplication(SceneObjectReplication data)
        {
            // Scene replication, scene-object and interactor events skip the item lookup and go
            // straight to the game's Scene.
            m_game.Scene.OnReplicationEvent(data);
        }

        void OnEventSceneObjectEvent(SceneObjectEvent data)
        {
            m_game.Scene.OnSceneObjectEvent(data);
        }

        void OnEventCreateInteractor(CreateInteractor data)
        {
            m_game.Scene.OnCreateInteractor(data);
        }

        void OnEventDestroyInteractor(DestroyInteractor data)
        {
            m_game.Scene.OnDestroyInteractor(data);
        }

        void OnEventGameEnd(GameEnd data)
        {
            m_game.OnGameEnd(data);
        }

        void OnEvent_Sv2Cl_SpentMoney(Sv2Cl_SpentMoney data)
        {
            // The amount is subtracted rather than assigned, so Money 500 and a spent amount of
            // 120 leave 380.
            Rc.Instance.Money -= data.m_currentSpentMoney;
        }

        /// <summary>
        /// The event is listed in Instance, so it is read and run without an error, though it
        /// changes nothing here.
        /// </summary>
        void OnEvent_WorldExited(WorldExited data)
        {
        }
    }
}
