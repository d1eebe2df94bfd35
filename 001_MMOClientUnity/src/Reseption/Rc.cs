/*
 * Keeps the client's connection to the reception server and the account state that comes with it.
 * Init connects a Photon peer and registers the operation handlers and custom types. Update must
 * then be called regularly: the peer's Service call pumps traffic into OnStatusChanged, OnEvent
 * and OnOperationResponse. Incoming events are mapped to typed handlers through
 * IEventDataDb.Instance. These handlers update the cached chat history, friends, group and item
 * upgrades, then raise the public Action callbacks. The currency and xp setters raise change
 * callbacks, and the account guid and migration attempts persist in local storage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ExitGames.Client.Photon;
using MMO.Common.NetData;
using MMO.Common;
using Common;
using MMO.Common.Operations;
using UnityEngine;
using MMO.Client.Unity.IoC;
using MMO;
using MMO.Common.Serialization;

namespace MMO.Client.Unity.Reseption
{
    public class Rc : IPhotonPeerListener, IEventDataDb
    {
        /// <summary>
        /// Receives OnConnect and OnDisconnect from OnStatusChanged, so it must be non-null before
        /// the peer connects.
        /// </summary>
        private IRcListener m_listener;
        private NetSettings m_settings;
        /// <summary>
        /// Null until Init runs; IsConnected, Update and RequestOperation all check for null
        /// because of this.
        /// </summary>
        private Peer m_peer;

        public NetSettings NetSettings
        {
            get { return m_settings; }
        }

        public bool IsConnected
        {
            get
            {
                if (m_peer == null)
                    return false;
                return m_peer.PeerState == PeerStateValue.Connected;
            }
        }

        /// <summary>
        /// Cleared on any disconnect status and created or cleared by
        /// OnEvent_Rc2Cl_ChangeGroupState.
        /// </summary>
        public Group Group { get; private set; }
        public WeekXpEvent WeekXpEvent { get; set; }

        /// <summary>
        /// Assigned in the constructor, so it points to the most recently constructed Rc.
        /// </summary>
        public static Rc Instance { get; set; }

        public SalesInfo SalesInfo { get; set; }

        #region ActionEvents

        /// <summary>
        /// These are public delegate fields, not events, so assigning with = replaces every earlier
        /// subscriber; use += to add one.
        /// </summary>
        public Action<string, string> OnRequestJoinGame;
        public Action<int, int> OnGoldChanges;
        public Action<string, int> OnStartSales;
        public Action<int, int> OnXpChanges;
        public Action<int, int> OnMoneyChanges;
        public Action<SChatMessage> OnChatMessageResponce;
        public Action<int> OnFriendRemove;
        public Action<Rc2Cl_AddFriendRequest> OnAddFriendRequest;
        public Action<Rc2Cl_ChangeFriendState> OnChangeFriendState;
        public Action<Rc2Cl_ChangeGroupState> OnChangeGroupState;
        public Action<Rc2Cl_GroupRequest> OnGroupRequest;
        public Action<Rc2Cl_ChangeItemUpgrade> OnChangeItemUpgrade;
        public Action<Hashtable> OnMigrateAccount;
        public Action OnFihishUpgrade;
        public Action OnSlotChanged;
        public Action OnUserNameChanged;
        public Action<StaticData.item> OnItemHasBeenBought;
        
        #endregion

        /// <summary>
        /// Holds ids of channels that received a stored Message-type chat message. It returns the
        /// same set instance, so callers can clear entries through it; this class only adds to it.
        /// </summary>
        public HashSet<int> NotReadedMessages { get { return m_arNewMessagesInChannels; } }

        public List<StaticData.item> Items { get; set; }
        /// <summary>
        /// Lazily built by UpdateVehicleList from Items; HasVehicle and AddItem need it built
        /// first.
        /// </summary>
        Dictionary<int, StaticData.vehicle> Vehicles { get; set; }

        public List<FriendInfo> Friends { get; set; }

        private int m_iGoldsCount = 0;
        public int Golds
        {
            get { return m_iGoldsCount; }
            // The callback fires before the field is assigned, so a handler that reads Golds still
            // sees the old value. Setting the same value fires nothing.
            set 
            {
                if (m_iGoldsCount != value)
                    if (OnGoldChanges != null)
                        OnGoldChanges(m_iGoldsCount, value);
                m_iGoldsCount = value; 
            }
        }
		
		private int m_iMoneyCount = 0;
        public int Money
        {
            get { return m_iMoneyCount; }
            // As with Golds, the callback runs before assignment, so handlers reading Money see
            // the previous value.
            set
            {
                if (m_iMoneyCount != value)
                    if (OnMoneyChanges != null)
                        OnMoneyChanges(m_iMoneyCount, value);
					 m_iMoneyCount = value; 
            }
        }

        private int m_iXpCount = 0;
        public int Xp
        {
            get { return m_iXpCount; }
            // Unlike Golds and Money, the new value is stored before the callback runs, so
            // handlers reading Xp or Level see the updated value.
            set 
            {
                bool bChanges = m_iXpCount != value;
                int iPrevXpValue = m_iXpCount;
                m_iXpCount = value;

                if (bChanges)
                    if (OnXpChanges != null)
                        OnXpChanges(iPrevXpValue, value);
            }
        }

        public int Level
        {
            // Walks every levelup entry and keeps the key of the last one, in enumeration order,
            // whose xp threshold Xp reaches. With thresholds 0, 100 and 250 enumerated in that
            // order and Xp 120, it ends on the 100 entry. If no threshold is reached the key stays
            // 1, so an entry with key 1 must exist.
            get 
            {
                long iLevel = 1;
                // calc level
                foreach (var item in StaticDb.Instance.levelup)
                {
                    if (Xp >= item.Value.xp.Value)
                    {
                        iLevel = item.Key;
                    }
                }

                return StaticDb.Instance.levelup[iLevel].id.Value;
            }
        }

        /// <summary>
        /// Per-channel history of Message-type chat messages, filled only by
        /// OnEvent_Rc2Cl_ChatMessage.
        /// </summary>
        private Dictionary<int, List<SChatMessage>> m_arChatMessages = new Dictionary<int, List<SChatMessage>>();
        private HashSet<int> m_arNewMessagesInChannels = new HashSet<int>();

        public IRcListener Listener
        {
            get { return m_listener; }
        }

        public ERcConnectState ConnectState { get; private set; }

        public int AccountId { get; set; }

        private string m_userName;
        public string UserName
        { get { return m_userName; } set { m_userName = value; if (OnUserNameChanged != null) OnUserNameChanged(); } }

        public string Token { get; set; }

        public int ChatBannedMinutesTime { get; set; }

        public int AccountType { get; set; }

        public Dictionary<byte, int> LastUpgradeInfo { get; set; }
            
        public List<int> VehicleSlots { get; set; }

        public int LastPickedGift { get; set; }
        public List<DailyBonus> Bonuses { get; set; }
        public List<DailyGift> Gifts { get; set; }
        public DateTime AvaliablePickupGiftTime { get; set; }

        public DateTime VipExpires { get; set; }

        private ILocalStorage m_localStogare;
        public ILocalStorage LocaleStorage
        {
            get
            {
                // Resolved from the IoC container on first use and cached afterwards.
                return m_localStogare ?? (m_localStogare = Container.Instance.Resolve<ILocalStorage>());
            }
        }

        [Serializable]
        struct AccountInfo
        {
            public string m_guid;
            public int m_migrationCount;
        }

        private AccountInfo AccountInfoValue
        {
            get
            {
                // Every read loads from local storage, with no in-memory cache. When nothing is
                // stored, the supplied default is an empty guid and five migration attempts.
                return LocaleStorage.LoadStruct<AccountInfo>(RC_ACCOUT_INFO, new AccountInfo() { m_guid = string.Empty, m_migrationCount = 5});
            }
        }

        // account info
        const string RC_ACCOUT_INFO = "y2xhbmtlzezvcmdvbmvhcm";
        const string GUID_KEY = "y2xhbmtlzezvcmdvbmvhcm";

        #region Guid

        public string Guid
        {
            // If the stored guid is empty, it takes the PlayerPrefs value or, when that key is
            // missing, a new random Guid, and persists the result. If a guid is stored but
            // PlayerPrefs holds a different non-empty one, the PlayerPrefs value wins and
            // overwrites storage.
            get
            {
                AccountInfo info = AccountInfoValue;
                
                if (string.IsNullOrEmpty(info.m_guid))
                {
                    info.m_guid = PlayerPrefs.GetString(GUID_KEY,
                        System.Guid.NewGuid().ToString());
                    LocaleStorage.SaveStruct(RC_ACCOUT_INFO, info);
                }
                else
                {
                    if (PlayerPrefs.HasKey(GUID_KEY))
                    {
                        string fromPrefs = PlayerPrefs.GetString(GUID_KEY, string.Empty);
                        if (!string.IsNullOrEmpty(fromPrefs) && info.m_guid != fromPrefs)
                        {
                            info.m_guid = fromPrefs;
                            LocaleStorage.SaveStruct(RC_ACCOUT_INFO, info);
                        }
                    }
                }

                return info.m_guid;
            }

            set
            {
                AccountInfo info = AccountInfoValue;
                info.m_guid = value;

                LocaleStorage.SaveStruct(RC_ACCOUT_INFO, info);
            }
        }

        #endregion

        #region Migration

        public bool CanMigrate
        {
            // Reading this property consumes an attempt. With the default of 5, each true read
            // stores one less: 5 becomes 4, and so on. After five true reads the count is 0 and
            // every later read returns false without saving.
            get
            {
                var def = AccountInfoValue;

                if (def.m_migrationCount <= 0)
                {
                    return false;
                }
                else
                {
                    def.m_migrationCount -= 1;

                    LocaleStorage.SaveStruct(RC_ACCOUT_INFO, def);

                    return true;
                }
            }

            // Does not add or subtract: true resets the stored count to 5 and false sets it to 0.
            set
            {
                var def = AccountInfoValue;
                def.m_migrationCount = value ? 5 : 0;
                LocaleStorage.SaveStruct(RC_ACCOUT_INFO, def);
            }
        }

        /// <summary>
        /// Reads the stored count without consuming an attempt, unlike CanMigrate.
        /// </summary>
        public int MigrateAttempts
        {
            get
            {
                return AccountInfoValue.m_migrationCount;
            }
        }

        #endregion

        public UpgradeManager UpgradeManager { get; set; }

        public ActiveUpgrade ActiveUpgrade { get; set; }
        #region Connection

        /// <summary>
        /// Only stores the listener and settings; nothing connects until Init is given a peer.
        /// </summary>
        public Rc(IRcListener listener, NetSettings settings)
        {
            m_listener = listener;
            m_settings = settings;
            Instance = this;

            ConnectState = ERcConnectState.DISCONNECT;
            ActiveUpgrade = null;
        }

        /// <summary>
        /// Returns false without registering anything if Connect fails immediately. On success the
        /// state becomes WAITING_FOR_CONNECT and the operation handlers are registered on the
        /// peer's OpManager. Registration happens before Update first calls Service, so the
        /// handlers are present before any response is dispatched.
        /// </summary>
        public bool Init(Peer photonPeer)
        {
            m_peer = photonPeer;
            // Photon's DisconnectTimeout is in milliseconds, so the peer gives up after 40 seconds
            // without acknowledgement.
            m_peer.DisconnectTimeout = 40000;

            if (!photonPeer.Connect(m_settings.ServerAddress, "MMOReseption"))
                return false;

            ConnectState = ERcConnectState.WAITING_FOR_CONNECT;

            m_peer.OpManager.Register(new Operations.Login());
            m_peer.OpManager.Register(new Operations.GameRequest());
            m_peer.OpManager.Register(new Operations.TryBuyVehicle());
            m_peer.OpManager.Register(new Operations.Cl2Rc_StartRevardedAds());
            m_peer.OpManager.Register(new Operations.Cl2Rc_StartRevardedAds());
            m_peer.OpManager.Register(new Operations.Cl2Rc_FinishRevardedAds());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryChangeName());
            m_peer.OpManager.Register(new Operations.Cl2Sv_BuyGolds());
            
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatMessage());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatState());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatBan());
            m_peer.OpManager.Register(new Operations.Cl2Rc_FindFriend());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetUserInfo());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryAddFriend());
            m_peer.OpManager.Register(new Operations.Cl2Rc_AddFriendSuccess());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryAddToGroup());
            m_peer.OpManager.Register(new Operations.Cl2Rc_AddToGroupSuccess());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GroupAction());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetWeekEventData());
            m_peer.OpManager.Register(new Operations.Cl2Rc_RemoveFriend());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetDailyBonus());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryToPickupDailyBonus());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryMigrate());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryStartUpgrade());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryEndUpgrade());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetServerVariables());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryToBuySlot());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryToChangeSlot());

            m_peer.OpManager.Register(new Operations.Cl2Rc_GetActiveStocks());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryToBuyStock());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryToBuyGood());
            
            // InitManagers must run here because OnStatusChanged calls UpgradeManager.Init on
            // connect.
            InitSerializationHandlers();

            InitManagers();

            return true;
        }
        /// <summary>
        /// Registers static Photon serializers for three custom types under their CustomTypes
        /// codes; without this, payloads with these types cannot be serialized or read.
        /// </summary>
        private void InitSerializationHandlers()
        {
            PhotonPeer.RegisterType(typeof(DailyBonus), (byte)CustomTypes.Bonus, CustomSerialization<DailyBonus>.Serialize, CustomSerialization<DailyBonus>.Deserialize);
            PhotonPeer.RegisterType(typeof(DailyGift), (byte)CustomTypes.Gift, CustomSerialization<DailyGift>.Serialize, CustomSerialization<DailyGift>.Deserialize);
            PhotonPeer.RegisterType(typeof(SItemInfo), (byte)CustomTypes.SItemInfo, CustomSerialization<SItemInfo>.Serialize, CustomSerialization<SItemInfo>.Deserialize);
        }

        private void InitManagers()
        {
            this.UpgradeManager = new UpgradeManager(this);
        }

        #endregion

        /// <summary>
        /// Must be called every frame: Service sends queued operations and dispatches received data
        /// into the listener callbacks on this thread. It also ticks the UpgradeManager.
        /// </summary>
        public void Update()
        {
            if (m_peer != null)
                m_peer.Service();

            if (this.UpgradeManager != null)
                this.UpgradeManager.Update();
        }

        /// <summary>
        /// Each reward dictionary is keyed by avatar id, and only keys present are applied. The
        /// values go through the property setters, so the change callbacks fire; for example, Golds
        /// 50 with an entry of 20 raises OnGoldChanges(50, 70).
        /// </summary>
        public void OnGameEnd(GameEnd data, string strAvatarId)
        {
            if (data.m_arAddGolds.ContainsKey(strAvatarId))
            {
                Golds = Golds + data.m_arAddGolds[strAvatarId];
            }

            if (data.m_arAddMoney.ContainsKey(strAvatarId))
            {
                Money = Money + data.m_arAddMoney[strAvatarId];
            }

            if (data.m_arXp.ContainsKey(strAvatarId))
            {
                Xp = Xp + data.m_arXp[strAvatarId];
            }
        }

        public void OnMigrate(Hashtable data)
        {
            if (OnMigrateAccount != null)
                OnMigrateAccount(data);
        }

        #region Operations

        public void TryBuyVehicle(int iVehicleId, string orderId, string signature, string strSaleToken, Action<IOperationHandler, EOpRet> callback = null)
        {
            Operations.TryBuyVehicle.SendRequest(this, iVehicleId, orderId, signature, strSaleToken, callback);
        }

		/// <summary>
		/// Shares the Cl2Sv_BuyGolds operation with TryBuyGold; the boolean flag false selects the
		/// purchase that carries an order id and signature.
		/// </summary>
		public void TryBuyMoney(int iCount, string orderId, string signature, Action<IOperationHandler, EOpRet> callback = null)
        {
            Operations.Cl2Sv_BuyGolds.SendRequest(this, orderId, signature, iCount, false, callback);
        }
		
        public void TryBuyGold(int iCount, Action<IOperationHandler, EOpRet> callback = null)
        {
            // Flag true with empty order id and signature, unlike TryBuyMoney.
            Operations.Cl2Sv_BuyGolds.SendRequest(this, "", "", iCount, true, callback);
        }


        public void TryBanChat(int iChannel, string strName, string strMessage, int iHours, int iAccId)
        {
            Operations.Cl2Rc_ChatBan.SendRequest(this, iChannel, strName, strMessage, iHours, iAccId);
        }

        #endregion

        /// <summary>
        /// Returns false when Init has not set a peer or when OpManager rejects the request;
        /// rejection is also logged with the operation type.
        /// </summary>
        public bool RequestOperation(EType eType, IOperationHandler handler, Action<IOperationHandler, EOpRet> finishCallback, bool bReliable = false)
        {
            if (m_peer == null)
                return false;

            bool bSended = m_peer.OpManager.RequestOperation(eType, handler, finishCallback, bReliable);
            if (!bSended)
                Debug.Log("Invalid operation request! " + eType.ToString());

            return bSended;
        }

        #region PhotonPeerListener

        public void DebugReturn(DebugLevel level, string message)
        {
            Debug.Log(level.ToString() + " : " + message);
        }

        /// <summary>
        /// Rc passes itself as the IEventDataDb when reading the parameters. A null handler, for
        /// example for an event type that IEventDataDb.Instance does not map, is logged as an error
        /// and ignored.
        /// </summary>
        public void OnEvent(EventData eventData)
        {
            IEventHandler handler = Data.ReadData(this, eventData.Parameters);
            if (handler != null)
            {
                handler.Exec();
            }
            else
                Debug.LogError("RC_NET: Invalid reading event data! Event:" + (EDataType)eventData.Code);
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            // Casts the raw Photon codes to the shared enums and lets OpManager route the response
            // to the handler and callback of the pending request.
            m_peer.OpManager.OnOperationResponsed((EType)operationResponse.OperationCode, operationResponse.Parameters, (ReturnCode)operationResponse.ReturnCode);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            switch (statusCode)
            {
                // The order matters: the listener is told first, then upgrades are initialised,
                // then week event data is requested over the now-open connection.
                case StatusCode.Connect:
                    ConnectState = ERcConnectState.CONNECT;
                    m_listener.OnConnect();
                    UpgradeManager.Init();
                    Operations.Cl2Rc_GetWeekEventData.SendRequest(this);
                    break;
                // Every disconnect variant resets the state and drops the cached group before
                // notifying the listener. Status codes not listed are ignored.
                case StatusCode.Disconnect:
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                    ConnectState = ERcConnectState.DISCONNECT;
                    Group = null;
                    m_listener.OnDisconnect(statusCode);
                    break;
            }

            
        }

        #endregion

        /// <summary>
        /// Returns the live stored list, so callers see later additions. An unknown channel gets a
        /// fresh empty list that is not stored.
        /// </summary>
        public List<SChatMessage> GetChatMessages(int iChannelId)
        {
            List<SChatMessage> arChMessages;
            if (m_arChatMessages.TryGetValue(iChannelId, out arChMessages))
                return arChMessages;

            return new List<SChatMessage>();
        }

        #region IEventDataDb

        /// <summary>
        /// Maps each supported event type to a handler bound to one of the OnEvent_ methods below;
        /// unknown types return null, which OnEvent logs as an error.
        /// </summary>
        IEventHandler IEventDataDb.Instance(EDataType type)
        {
            switch (type)
            {
                case EDataType.Rc2Cl_JoinGame: return new MMO.Common.NetData.EventHandler<Rc2Cl_JoinGame>(OnEvent_Rc2Cl_JoinGame);
                case EDataType.Rc2Cl_StartSale: return new MMO.Common.NetData.EventHandler<Rc2Cl_StartSale>(OnEvent_Rc2Cl_StartSale);
                case EDataType.Rc2Cl_ChatMessage: return new MMO.Common.NetData.EventHandler<Rc2Cl_ChatMessage>(OnEvent_Rc2Cl_ChatMessage);
                case EDataType.Rc2Cl_AddFriendRequest: return new MMO.Common.NetData.EventHandler<Rc2Cl_AddFriendRequest>(OnEvent_Rc2Cl_AddFriendRequest);
                case EDataType.Rc2Cl_ChangeFriendState: return new MMO.Common.NetData.EventHandler<Rc2Cl_ChangeFriendState>(OnEvent_Rc2Cl_ChangeFriendState);
                case EDataType.Rc2Cl_ChangeGroupState: return new MMO.Common.NetData.EventHandler<Rc2Cl_ChangeGroupState>(OnEvent_Rc2Cl_ChangeGroupState);
                case EDataType.Rc2Cl_GroupRequest: return new MMO.Common.NetData.EventHandler<Rc2Cl_GroupRequest>(OnEvent_Rc2Cl_GroupRequest);
                case EDataType.Rc2Cl_RemoveFriend: return new MMO.Common.NetData.EventHandler<Rc2Cl_RemoveFriend>(OnEvent_Rc2Cl_RemoveFriend);
                case EDataType.Rc2Cl_ChangeItemUpgrade: return new MMO.Common.NetData.EventHandler<Rc2Cl_ChangeItemUpgrade>(OnEvent_Rc2Cl_ChangeItemUpgrade);
                default: return null;
            }
        }

        /// <summary>
        /// A new SalesInfo replaces the previous one, so only the latest sale token and vehicle id
        /// are kept.
        /// </summary>
        private void OnEvent_Rc2Cl_StartSale(Rc2Cl_StartSale data)
        {
            SalesInfo = new SalesInfo();
            SalesInfo.token = data.m_saleToken;
            SalesInfo.vehicleId = data.m_vehicleId;
            if (OnStartSales != null)
                OnStartSales(SalesInfo.token, SalesInfo.vehicleId);
        }


        #region Connect

        private void OnEvent_Rc2Cl_JoinGame(Rc2Cl_JoinGame data)
        {
            if (OnRequestJoinGame != null)
                OnRequestJoinGame(data.m_host, data.m_levelName);
        }

        #endregion

        #region Chat Messages

        private void OnEvent_Rc2Cl_ChatMessage(Rc2Cl_ChatMessage data)
        {
            SChatMessage message = new SChatMessage();


            message.m_iAccId = data.m_messagerAccId;
            message.m_iChannelId = data.m_channelId;
            message.m_strName = data.m_name;
            message.m_strMessage = data.m_message;
            message.m_iMessageId = data.m_messageId;
            message.m_iAccountType = data.m_accountType;
            message.m_eType = (EChatMessageType)data.m_messageType;

            // Treats m_time as minutes since UTC midnight and shifts local time by the difference.
            // For example, with m_time 600 and UTC now 10:05, delta is -5, so a local time of
            // 13:05 shows "13:00". Minutes are zero-padded but hours are not, as in "9:05".
            DateTime time = DateTime.UtcNow;
            int delta = (data.m_time - (time.Hour*60 + time.Minute));
            DateTime localTime = DateTime.Now.AddMinutes(delta);
            message.m_strTime = localTime.Hour + ":" + (localTime.Minute < 10 ? ("0" + localTime.Minute): localTime.Minute.ToString());
            
            if (message.m_eType == EChatMessageType.Message)
            {
                List<SChatMessage> arMessages = null;
                if (!m_arChatMessages.TryGetValue(data.m_channelId, out arMessages))
                {
                    arMessages = new List<SChatMessage>();
                    m_arChatMessages.Add(data.m_channelId, arMessages);
                }

                // Only Message-type messages are stored. Their server id is replaced by their
                // index in the channel list, so ids run 0, 1, 2 per channel. Other types are only
                // forwarded to listeners.
                message.m_iMessageId = arMessages.Count;
                arMessages.Add(message);
                m_arNewMessagesInChannels.Add(data.m_channelId);
            }

            // Fires for every message type, and after a Message-type message has been stored.
            if (OnChatMessageResponce != null)OnChatMessageResponce(message);
        }

        #endregion

        #region Friend system

        private void OnEvent_Rc2Cl_AddFriendRequest(Rc2Cl_AddFriendRequest data)
        {
            if (OnAddFriendRequest != null)OnAddFriendRequest(data);
        }

        /// <summary>
        /// Matches by friend id and updates name and online status in place. An unknown id is added
        /// only when m_friend is set. The callback fires in every case, and Friends must already be
        /// non-null.
        /// </summary>
        private void OnEvent_Rc2Cl_ChangeFriendState(Rc2Cl_ChangeFriendState data)
        {
            bool bFind = false;
            foreach (FriendInfo friend in Friends)
            {
                if (friend.id == data.m_friendId)
                {
                    friend.name = data.m_name;
                    friend.online = data.m_online;
                    bFind = true;
                    break;
                }
            }

            if (!bFind)
            {
                if (data.m_friend)
                    Friends.Add(new FriendInfo() { id = data.m_friendId, name = data.m_name, online = data.m_online});
            }

            if (OnChangeFriendState != null)OnChangeFriendState(data);
        }

        /// <summary>
        /// With no group, only ADD_FRIEND creates one and other commands change nothing. With a
        /// group, REMOVE_FROM_GROUP drops it and anything else goes to Group.ProcessRcEvent. The
        /// callback fires in every case.
        /// </summary>
        private void OnEvent_Rc2Cl_ChangeGroupState(Rc2Cl_ChangeGroupState data)
        {
            if (Group == null)
            {
                if ((EGroupStateCommand)data.m_state == EGroupStateCommand.ADD_FRIEND)
                    Group = new Group(data.m_accId, data.m_name);
            }
            else
            {
                if ((EGroupStateCommand)data.m_state == EGroupStateCommand.REMOVE_FROM_GROUP)
                    Group = null;
                else
                    Group.ProcessRcEvent(data);
            }

            if (OnChangeGroupState != null)OnChangeGroupState(data);
        }

        private void OnEvent_Rc2Cl_GroupRequest(Rc2Cl_GroupRequest data)
        {
            if (OnGroupRequest != null)OnGroupRequest(data);
        }

        /// <summary>
        /// An id not found in Friends returns early, so OnFriendRemove does not fire for it.
        /// </summary>
        private void OnEvent_Rc2Cl_RemoveFriend(Rc2Cl_RemoveFriend data)
        {
            FriendInfo friendInfo = Friends.Find(friend => friend.id == data.m_id);
            if(friendInfo == null)
                return;

            Friends.Remove(friendInfo);
            if (OnFriendRemove != null) OnFriendRemove(data.m_id);
        }
        #endregion

        #region Upgrades

        /// <summary>
        /// The callback runs before Items is updated, so handlers that read Items see the old
        /// upgrade values. Only the first item with the matching vehicle id is changed.
        /// </summary>
        private void OnEvent_Rc2Cl_ChangeItemUpgrade(Rc2Cl_ChangeItemUpgrade data)
        {
            if(OnChangeItemUpgrade != null) OnChangeItemUpgrade(data);
            foreach (var item in Items)
            {
                if (item.vehicle_id.Value == data.m_vehicleId)
                {
                    item.upgrade_armor.Value = data.m_upgradeArmor;
                    item.upgrade_engine.Value = data.m_upgradeEngine;
                    item.upgrade_gun.Value = data.m_upgradeGun;
                    item.upgrade_tower.Value = data.m_upgradeTower;
                    break;
                }
            }
        }

        public void OnFinishUpgradeBroadcast()
        {
            if (OnFihishUpgrade != null)
                OnFihishUpgrade();
        }

        
        #endregion

        #region Items 

        /// <summary>
        /// With updateVehicles false, only Items grows and Vehicles is left as it was. Otherwise
        /// UpdateVehicleList first builds Vehicles if it is still null, which already includes this
        /// item. The checks after that add the vehicle only when the item has one and it is not yet
        /// present.
        /// </summary>
        public void AddItem(StaticData.item item, bool updateVehicles = true)
        {
            Items.Add(item);
            if (!updateVehicles)
                return;

            UpdateVehicleList();

            if (item.vehicle_id.IsNull) return;
            if (Vehicles.ContainsKey(item.vehicle_id.Value)) return;
            Vehicles.Add(item.vehicle_id.Value, StaticDb.Instance.vehicle[item.vehicle_id.Value]);

        }

        /// <summary>
        /// Builds the map only once, while Vehicles is null; later changes must go through AddItem.
        /// Items without a vehicle id, ids missing from StaticDb, and duplicate ids are skipped.
        /// </summary>
        public void UpdateVehicleList()
        {
            if (Vehicles == null)
            {
                Vehicles = new Dictionary<int, StaticData.vehicle>();
                foreach (var item in Items)
                {
                    if (item.vehicle_id.IsNull) continue;
                    if (!StaticDb.Instance.vehicle.ContainsKey(item.vehicle_id.Value)) continue;
                    if (Vehicles.ContainsKey(item.vehicle_id.Value)) continue;
                    Vehicles.Add(item.vehicle_id.Value, StaticDb.Instance.vehicle[item.vehicle_id.Value]); 
                }
            }
        }

        /// <summary>
        /// Requires Vehicles to be built by UpdateVehicleList or AddItem first.
        /// </summary>
        public bool HasVehicle(int vehicleId)
        {
            return Vehicles.ContainsKey(vehicleId);
        }

        #endregion

        internal void ChangeSlot(int[] slots)
        {
            // Copies the array into a new list, so later changes to the caller's array do not
            // affect VehicleSlots.
            VehicleSlots = new List<int>(slots);
            if(OnSlotChanged != null)
                OnSlotChanged();
        }
    }
}

#endregion
