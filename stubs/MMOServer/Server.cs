// Stand-in for the game's reception and game servers (not the real server): answers the client's operations
// from in-memory accounts and the static tables with plain rules, and sends events typed on the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Common;
using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Common.Serialization;
using StaticData.Upgrades;
using Ret = MMO.Common.Operations.EUpgradeResponseRetCode;

namespace MMOServer;

/// <summary>
/// Reception and game server in one: a "MMOReseption" connection is a reception client, any other a game client.
/// </summary>
public class Server
{
    private const int c_starter = 1, c_startGolds = 5000, c_startMoney = 200, c_slotPrice = 500, c_renamePrice = 10;
    private const int c_dailyCoins = 100, c_moneyPerTenMinutes = 2;

    private static readonly Dictionary<EType, Type> s_operations = typeof(Operation).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(Operation)) && !t.IsAbstract)
        .GroupBy(t => ((Operation)Activator.CreateInstance(t)).Type).ToDictionary(g => g.Key, g => g.First());

    private class Upgrade
    {
        public int m_itemId, m_level, m_seconds;
        public EUpgradeType m_type;
        public DateTime m_start;
    }

    private class Account
    {
        public int m_id, m_golds = c_startGolds, m_money = c_startMoney, m_xp = 0, m_giftsPicked;
        public string m_guid, m_token, m_name;
        public List<SItemInfo> m_items = new List<SItemInfo>();
        public List<int> m_slots = new List<int> { c_starter };
        public Upgrade m_upgrade;
        public DateTime m_vipExpires, m_lastPickup;
    }

    private class Session
    {
        public ServerPeer m_peer;
        public bool m_reception;
        public Account m_account;
        public ItemMoved m_avatar;
        public Dictionary<byte, object> m_properties;
    }

    private readonly object m_lock = new object();
    private readonly PhotonServer m_photon;
    private readonly List<Session> m_sessions = new List<Session>();
    private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
    private readonly Dictionary<string, Account> m_platformIds = new Dictionary<string, Account>();
    private int m_lastItemId, m_lastAvatar;

    /// <summary>
    /// A server for 127.0.0.1:port; 0 picks a free port at Start.
    /// </summary>
    public Server(int port)
    {
        m_photon = new PhotonServer(port);
    }

    public int Port { get { return m_photon.Port; } }

    public void Start()
    {
        Register<DailyBonus>(CustomTypes.Bonus);
        Register<DailyGift>(CustomTypes.Gift);
        Register<SItemInfo>(CustomTypes.SItemInfo);
        m_photon.OnConnected = OnConnected;
        m_photon.Start();
    }

    public void Stop()
    {
        m_photon.Stop();
    }

    /// <summary>
    /// Sends an event to every reception client (Rc2Cl_ types) or every game client (the others).
    /// </summary>
    public void SendEvent(object eventData)
    {
        Broadcast(eventData);
    }

    /// <summary>
    /// Runs "EDataTypeName field=value ...": fills that event and sends it. Prints the outcome or the error.
    /// </summary>
    public void ExecuteLine(string line)
    {
        string result, current = "";
        try
        {
            string[] words = (line ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            EDataType type;
            if (words.Length == 0 || !Enum.TryParse(words[0], out type) || !Enum.IsDefined(type))
                throw new ArgumentException("unknown event type '" + string.Join("", words.Take(1)) + "'");

            object data = Activator.CreateInstance(typeof(EDataType).Assembly.GetType(typeof(EDataType).Namespace + "." + type, true));
            foreach (string word in words.Skip(1))
            {
                current = word + ": ";
                int eq = word.IndexOf('=');
                FieldInfo field = eq > 0 ? data.GetType().GetField(word.Substring(0, eq)) : null;
                if (field == null)
                    throw new ArgumentException("no such field in " + type);
                field.SetValue(data, Parse(word.Substring(eq + 1), field.FieldType));
            }
            result = "-> " + type + " sent to " + Broadcast(data) + " client(s)";
        }
        catch (Exception e)
        {
            result = "error: " + current + e.Message;
        }
        Console.WriteLine(result);
    }

    private static void Register<T>(CustomTypes code) where T : new()
    {
        PhotonPeer.RegisterType(typeof(T), (byte)code, CustomSerialization<T>.Serialize, CustomSerialization<T>.Deserialize);
    }

    private void OnConnected(ServerPeer peer)
    {
        Session session = new Session { m_peer = peer, m_reception = peer.ApplicationName == "MMOReseption" };
        peer.OnOperationRequest = (p, request) => OnRequest(session, request);
        peer.OnDisconnected = p =>
        {
            lock (m_lock)
                m_sessions.Remove(session);
        };
        lock (m_lock)
            m_sessions.Add(session);
    }

    /// <summary>
    /// Reads the request into its operation's Request, prints it and answers with the computed Response.
    /// </summary>
    private void OnRequest(Session session, OperationRequest request)
    {
        OperationResponse response = new OperationResponse { OperationCode = request.OperationCode, Parameters = new Dictionary<byte, object>() };
        try
        {
            Type op;
            if (!s_operations.TryGetValue((EType)request.OperationCode, out op))
                throw new InvalidOperationException("unknown operation code " + request.OperationCode);

            Type requestType = op.GetNestedType("Request"), responseType = op.GetNestedType("Response");
            object data = requestType == null ? null : Activator.CreateInstance(requestType);
            if (data != null)
                FieldMap.FromParams(data, request.Parameters);
            Console.WriteLine("<- " + op.Name + (data == null ? "" : string.Concat(requestType.GetFields().OrderBy(f => f.MetadataToken)
                                                                     .Select(f => " " + f.Name + "=" + Format(f.GetValue(data))))));
            lock (m_lock)
            {
                object result = (data == null ? null : Handle(session, data)) ?? (responseType == null ? null : Activator.CreateInstance(responseType));
                if (result != null)
                    response.Parameters = FieldMap.ToParams(result);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("<- request " + request.OperationCode + " failed: " + e.Message);
            response.ReturnCode = (short)ReturnCode.Failed;
        }
        session.m_peer.SendOperationResponse(response);
    }

    /// <summary>
    /// The response to a request, or null for an empty one.
    /// </summary>
    private object Handle(Session s, object request)
    {
        Account a = s.m_account;
        switch (request)
        {
            case Login.Request r: return OnLogin(s, r);
            case TryBuyVehicle.Request r: return BuyVehicle(a, r);
            case Cl2Sv_BuyGolds.Request r: return BuyGolds(a, r);
            case Cl2Rc_TryToBuyGood.Request r: return BuyGood(a, r);
            case Cl2Rc_TryToBuyStock.Request r: return BuyStock(a, r);
            case Cl2Rc_TryToChangeSlot.Request r: return ChangeSlot(a, r);
            case Cl2Rc_TryStartUpgrade.Request r: return StartUpgrade(a, r);
            case Cl2Rc_TryEndUpgrade.Request r: return EndUpgrade(a, r);
            case Cl2Rc_TryToPickupDailyBonus.Request: return PickupDaily(a);
            case Cl2Rc_TryMigrate.Request r: return Migrate(a, r);
            case EnterToWorld.Request r: return OnEnterToWorld(s, r);
            case Cl2Rc_TryToBuySlot.Request:
                if (Pay(ref a.m_golds, c_slotPrice))
                    a.m_slots.Add(0);
                return new Cl2Rc_TryToBuySlot.Response { m_slots = a.m_slots.ToArray(), m_money = a.m_money, m_gold = a.m_golds };
            case Cl2Rc_TryChangeName.Request r:
                if (!string.IsNullOrWhiteSpace(r.m_name) && Pay(ref a.m_money, c_renamePrice))
                    a.m_name = r.m_name;
                return new Cl2Rc_TryChangeName.Response { m_money = a.m_money };
            case Cl2Rc_GetWeekEventData.Request:
                Account[] top = m_accounts.Values.OrderByDescending(x => x.m_xp).ToArray();
                return new Cl2Rc_GetWeekEventData.Response { m_names = top.Select(x => x.m_name).ToArray(), m_xp = top.Select(x => x.m_xp).ToArray() };
            case Move.Request r when IsAvatar(s, r.m_itemId):
                s.m_avatar.m_positionX = r.m_positionX;
                s.m_avatar.m_positionY = r.m_positionY;
                s.m_avatar.m_positionZ = r.m_positionZ;
                Send(s, s.m_avatar);
                return null;
            case LookToPoint.Request r when IsAvatar(s, r.m_itemId):
                Send(s, new ItemLookToPoint { m_itemId = r.m_itemId, m_fTargetX = r.m_targetX, m_fTargetY = r.m_targetY, m_fTargetZ = r.m_targetZ });
                return null;
            case GetProperties.Request r when IsAvatar(s, r.m_itemId):
                Send(s, new ItemProperties { m_itemId = r.m_itemId, m_revisionId = 1, m_properties = new Dictionary<byte, object>(s.m_properties) });
                return null;
        }
        return null;
    }

    private object OnLogin(Session s, Login.Request r)
    {
        Account a;
        if (!m_accounts.TryGetValue(r.m_guid ?? "", out a))
        {
            a = new Account { m_id = m_accounts.Count + 1, m_guid = r.m_guid ?? "", m_name = "Player" + (m_accounts.Count + 1) };
            a.m_items.Add(NewItem(c_starter));
            m_accounts[a.m_guid] = a;
        }
        a.m_token = Guid.NewGuid().ToString();
        s.m_account = a;
        return new Login.Response
        {
            m_accountId = a.m_id, m_token = a.m_token, m_userName = a.m_name, m_accountType = 0, m_golds = a.m_golds,
            m_money = a.m_money, m_xp = a.m_xp, m_items = a.m_items.ToArray(), m_friendIds = new int[0], m_friendNames = new string[0],
            m_friendsOnline = new bool[0], m_vehicleSlots = a.m_slots.ToArray(), m_vipExpires = a.m_vipExpires.Ticks,
        };
    }

    private object BuyVehicle(Account a, TryBuyVehicle.Request r)
    {
        StaticData.vehicle v;
        // A store purchase (one carrying an order) is answered unpaid.
        bool ok = StaticDb.Instance.vehicle.TryGetValue(r.m_vehicleId, out v) && !Owns(a, r.m_vehicleId) && string.IsNullOrEmpty(r.m_orderId);
        if (ok)
            ok = v.gold_price.Value > 0 ? Pay(ref a.m_golds, v.gold_price.Value) : Pay(ref a.m_money, v.money_price.Value);

        SItemInfo item = ok ? NewItem(r.m_vehicleId) : null;
        if (ok)
            a.m_items.Add(item);
        return new TryBuyVehicle.Response { m_success = ok, m_item = item, m_golds = a.m_golds, m_money = a.m_money };
    }

    private object BuyGolds(Account a, Cl2Sv_BuyGolds.Request r)
    {
        // A store purchase (one carrying an order) is answered unpaid; golds bought with money are paid from the account.
        StaticData.goods coins = StaticDb.Instance.goods.Values.FirstOrDefault(g => g.type.Value == "coins");
        bool ok = string.IsNullOrEmpty(r.m_strOrder) && coins != null && r.m_iGolds > 0 && Hash(a, r.m_iGolds) == r.m_strToken
                  && Pay(ref a.m_money, (int)Math.Ceiling((double)r.m_iGolds * coins.money_price.Value / coins.count.Value));
        if (ok)
            a.m_golds += r.m_iGolds;
        return new Cl2Sv_BuyGolds.Response { m_bSuccess = ok, m_iGolds = a.m_golds, m_iMoney = a.m_money };
    }

    private object BuyGood(Account a, Cl2Rc_TryToBuyGood.Request r)
    {
        StaticData.goods good;
        bool ok = StaticDb.Instance.goods.TryGetValue(r.m_goodId, out good) && Pay(ref a.m_money, good.money_price.Value);
        if (ok && good.type.Value == "coins")
            a.m_golds += good.count.Value;
        if (ok && good.type.Value == "account")
            a.m_vipExpires = (a.m_vipExpires > DateTime.UtcNow ? a.m_vipExpires : DateTime.UtcNow).AddDays(good.count.Value);
        return new Cl2Rc_TryToBuyGood.Response { m_success = ok, m_money = a.m_money, m_coins = a.m_golds };
    }

    private object BuyStock(Account a, Cl2Rc_TryToBuyStock.Request r)
    {
        StaticData.stocks stock;
        bool ok = StaticDb.Instance.stocks.TryGetValue(r.m_stockId, out stock) && !Owns(a, stock.vehicle_id.Value)
                  && Pay(ref a.m_money, stock.money_price.Value);
        if (ok && !stock.vehicle_id.IsNull)
            a.m_items.Add(NewItem(stock.vehicle_id.Value));
        return new Cl2Rc_TryToBuyStock.Response { m_success = ok, m_money = a.m_money, m_xp = a.m_xp };
    }

    private object ChangeSlot(Account a, Cl2Rc_TryToChangeSlot.Request r)
    {
        bool ok = Owns(a, r.m_vehicleId) && r.m_slotNumber >= 0 && r.m_slotNumber < a.m_slots.Count;
        if (ok)
            a.m_slots[r.m_slotNumber] = r.m_vehicleId;
        return new Cl2Rc_TryToChangeSlot.Response { m_success = ok, m_slots = a.m_slots.ToArray() };
    }

    private object StartUpgrade(Account a, Cl2Rc_TryStartUpgrade.Request r)
    {
        Ret code = a.m_upgrade != null ? Ret.UpgradeIsRunningNow : Ret.Failed;
        EUpgradeType type = (EUpgradeType)r.m_upgrateType;
        SItemInfo item = a.m_items.FirstOrDefault(i => i.m_vehicleId == r.m_vehicleId);
        if (a.m_upgrade == null && !r.m_checkStatusOnly && item != null && UpgradesInfo.IsValid(Level(item, type), r.m_vehicleId))
        {
            int level = Level(item, type) + 1;
            System.Collections.Hashtable price = UpgradesInfo.CalcStartPrice(level, r.m_vehicleId);
            int cost = (int)(price["coins"] ?? price["money"]);
            code = (price.ContainsKey("coins") ? Pay(ref a.m_golds, cost) : Pay(ref a.m_money, cost)) ? Ret.Success : Ret.NotEnoughMoney;
            if (code == Ret.Success)
                a.m_upgrade = new Upgrade { m_itemId = item.m_id, m_type = type, m_level = level, m_start = DateTime.UtcNow, m_seconds = UpgradesInfo.CalcTimeSeconds(level, r.m_vehicleId) };
        }
        Upgrade u = a.m_upgrade ?? new Upgrade();
        return new Cl2Rc_TryStartUpgrade.Response
        {
            m_iErrorCode = (int)code, m_coins = a.m_golds, m_money = a.m_money, m_itemId = u.m_itemId,
            m_upgradeType = (byte)u.m_type, m_upgradeLevel = u.m_level, m_upgradeTimeSec = SecondsLeft(u),
        };
    }

    private object EndUpgrade(Account a, Cl2Rc_TryEndUpgrade.Request r)
    {
        Upgrade u = a.m_upgrade;
        int left = u == null ? 0 : SecondsLeft(u);
        Ret code;
        if (u == null || u.m_itemId != r.m_itemId)
            code = Ret.Failed;
        else if (left > 0 && !r.m_useMoney)
            code = Ret.UpgradeIsRunningNow;
        else if (left > 0 && !Pay(ref a.m_money, UpgradesInfo.CalcEndPrice(left, c_moneyPerTenMinutes)))
            code = Ret.NotEnoughMoney;
        else
        {
            code = Ret.Success;
            typeof(SItemInfo).GetField("m_upgrade" + u.m_type).SetValue(a.m_items.First(i => i.m_id == u.m_itemId), u.m_level);
            a.m_upgrade = null;
        }
        return new Cl2Rc_TryEndUpgrade.Response { m_retCode = (int)code, m_money = a.m_money };
    }

    private object PickupDaily(Account a)
    {
        TimeSpan wait = a.m_lastPickup.AddDays(1) - DateTime.UtcNow;
        bool ok = wait <= TimeSpan.Zero;
        if (ok)
        {
            a.m_golds += c_dailyCoins;
            a.m_giftsPicked++;
            a.m_lastPickup = DateTime.UtcNow;
            wait = TimeSpan.FromDays(1);
        }
        return new Cl2Rc_TryToPickupDailyBonus.Response
        {
            m_result = ok ? EPickupDailyResult.Success : EPickupDailyResult.TooEarly, m_nextGift = a.m_giftsPicked,
            m_minutesLeftToPickupGift = (int)Math.Ceiling(wait.TotalMinutes), m_giftType = "coins", m_giftCount = c_dailyCoins,
        };
    }

    private object Migrate(Account a, Cl2Rc_TryMigrate.Request r)
    {
        // A platform id seen first is bound to this account; one bound to another account hands that account over.
        string key = r.m_platfromType + ":" + r.m_platfromId;
        Account other = string.IsNullOrEmpty(r.m_platfromId) || m_platformIds.TryAdd(key, a) ? a : m_platformIds[key];
        if (other == a)
            return new Cl2Rc_TryMigrate.Response();
        return new Cl2Rc_TryMigrate.Response
        {
            m_bSuccess = true, m_userGuid = other.m_guid, m_userName = other.m_name, m_userCoins = other.m_golds, m_userMoney = other.m_money,
            m_userXp = other.m_xp, m_userVehicles = other.m_items.Select(i => i.m_vehicleId).ToArray(),
        };
    }

    private object OnEnterToWorld(Session s, EnterToWorld.Request r)
    {
        int n = ++m_lastAvatar;
        StaticData.vehicle v;
        StaticDb.Instance.vehicle.TryGetValue(r.m_vehicleId, out v);
        s.m_avatar = new ItemMoved { m_itemId = "avatar" + n, m_itemType = (byte)EItemType.Avatar, m_positionX = 5 * (n - 1) };
        s.m_properties = new Dictionary<byte, object>
        {
            { (byte)ItemFields.Name, "Player" + n }, { (byte)ItemFields.HitPoints, v != null ? v.hardness.Value : 100 },
            { (byte)ItemFields.Team, (n - 1) % 2 + 1 }, { (byte)ItemFields.KillCount, 0 }, { (byte)ItemFields.DeathCount, 0 },
            { (byte)ItemFields.IsAi, false }, { (byte)ItemFields.CurrWeapon, 1 },
        };
        return new EnterToWorld.Response { m_itemId = s.m_avatar.m_itemId, m_vehicleId = r.m_vehicleId, m_positionX = s.m_avatar.m_positionX };
    }

    private static bool IsAvatar(Session s, string itemId)
    {
        return s.m_avatar != null && s.m_avatar.m_itemId == itemId;
    }

    private static bool Owns(Account a, int vehicleId)
    {
        return a.m_items.Any(i => i.m_vehicleId == vehicleId);
    }

    private static bool Pay(ref int balance, int price)
    {
        if (price > balance)
            return false;
        balance -= price;
        return true;
    }

    private static int Level(SItemInfo item, EUpgradeType type)
    {
        return (int)typeof(SItemInfo).GetField("m_upgrade" + type).GetValue(item);
    }

    private static int SecondsLeft(Upgrade u)
    {
        return Math.Max(0, (int)Math.Ceiling(u.m_seconds - (DateTime.UtcNow - u.m_start).TotalSeconds));
    }

    private static string Hash(Account a, int count)
    {
        return MMO.Common.Utils.String.Hash(a.m_token + count.ToString());
    }

    private SItemInfo NewItem(int vehicleId)
    {
        return new SItemInfo { m_id = ++m_lastItemId, m_vehicleId = vehicleId };
    }

    private int Broadcast(object eventData)
    {
        bool reception = eventData.GetType().Name.StartsWith("Rc2Cl_");
        Session[] targets;
        lock (m_lock)
            targets = m_sessions.Where(s => s.m_reception == reception).ToArray();
        foreach (Session s in targets)
            Send(s, eventData);
        return targets.Length;
    }

    private static void Send(Session s, object eventData)
    {
        Dictionary<byte, object> parameters = Data.WriteData(eventData);
        s.m_peer.SendEvent(new EventData { Code = (byte)parameters[(byte)EParameters.DataTypeCode], Parameters = parameters });
    }

    /// <summary>
    /// A console value as the field's type: "k:v,k:v" a dictionary, else a literal converted.
    /// </summary>
    private static object Parse(string text, Type type)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type[] kv = type.GetGenericArguments();
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
            foreach (string pair in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = pair.IndexOf(':');
                if (colon <= 0)
                    throw new FormatException("'" + pair + "' is not key:value");
                dictionary[Parse(pair.Substring(0, colon), kv[0])] = Parse(pair.Substring(colon + 1), kv[1]);
            }
            return dictionary;
        }
        object value = Literal(text);
        if (type == typeof(object) || type.IsInstanceOfType(value))
            return value;
        if (type == typeof(string))
            return text;
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 5 an int, 5b a byte, 1.5f a float, true/false a bool, any other text a string.
    /// </summary>
    private static object Literal(string text)
    {
        int i;
        byte b;
        float f;
        string head = text.Length > 1 ? text.Substring(0, text.Length - 1) : "";
        if (text == "true" || text == "false")
            return text == "true";
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (text.EndsWith("b") && byte.TryParse(head, NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
            return b;
        if (text.EndsWith("f") && float.TryParse(head, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        return text;
    }

    private static string Format(object value)
    {
        switch (value)
        {
            case null: return "null";
            case IDictionary d: return string.Join(",", d.Keys.Cast<object>().Select(k => Format(k) + ":" + Format(d[k])));
            case Array a: return string.Join(",", a.Cast<object>().Select(Format));
            case bool b: return b ? "true" : "false";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
