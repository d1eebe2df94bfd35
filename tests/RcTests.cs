/*
 * Tests Rc, the client's account connection, against the test server and through directly injected
 * events. It covers connect states, login data, currencies and level, guid and migration storage,
 * chat, friends, groups, the shop, slots, upgrades, daily bonuses, migration and operation
 * matching. Requests go through the Cl2Rc_*.SendRequest helpers or Rc methods wrapped in Run, and
 * the server's answers update the Rc state. The expected numbers start from the logged-in test
 * account: 5000 golds, 200 money and one slot holding vehicle 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.NetData;
using EChatMessageType = MMO.Common.Operations.EChatMessageType;
using EGamePlatfrom = MMO.Common.Operations.EGamePlatfrom;
using EGroupStateCommand = MMO.Common.Operations.EGroupStateCommand;
using EType = MMO.Common.Operations.EType;
using EUpgradeType = MMO.Common.Operations.EUpgradeType;
using RcEvents = MMO.Common.Operations.RcEvents;
using ReturnCode = MMO.Common.Operations.ReturnCode;
using Xunit;

namespace Tests
{
    public class RcTests : ClientTestBase
    {
        [Fact]
        public void ConnectsAndDisconnects()
        {
            Rc rc = new Rc(this, new MMO.Client.Unity.NetSettings() { ServerAddress = Address });
            m_rc = rc;
            Assert.Equal(ERcConnectState.DISCONNECT, rc.ConnectState);
            // Init moves the state from DISCONNECT to WAITING_FOR_CONNECT, and Pump waits for
            // CONNECT.
            Assert.True(rc.Init(new MMO.Client.Unity.Peer(rc)));
            Assert.Equal(ERcConnectState.WAITING_FOR_CONNECT, rc.ConnectState);
            Pump(() => rc.ConnectState == ERcConnectState.CONNECT);
            Assert.True(rc.IsConnected);
            Assert.NotNull(rc.UpgradeManager);

            m_server.Stop();
            Pump(() => rc.ConnectState == ERcConnectState.DISCONNECT);
            // The first log line is the connect and the last is the disconnect with the server's
            // reason.
            Assert.Equal("connect", m_log.First());
            Assert.Equal("disconnect DisconnectByServer", m_log.Last());
        }

        [Fact]
        public void BadAddressIsRefusedAndStaysDisconnected()
        {
            Rc rc = new Rc(this, new MMO.Client.Unity.NetSettings() { ServerAddress = "no port" });
            // An address without a port makes Init fail and leaves the state at DISCONNECT, and a
            // later operation request is refused.
            Assert.False(rc.Init(new MMO.Client.Unity.Peer(rc)));
            Assert.Equal(ERcConnectState.DISCONNECT, rc.ConnectState);
            Assert.False(rc.RequestOperation(EType.Login, new Login.Handler(rc), null));
        }

        [Fact]
        public void LoginFillsTheAccount()
        {
            Rc rc = ConnectRc();

            Assert.Contains("login " + rc.AccountId, m_log);
            Assert.True(rc.AccountId > 0);
            Assert.False(string.IsNullOrEmpty(rc.UserName));
            // The login fills in the account's starting values: 5000 golds, 200 money, one slot
            // with vehicle 1, a single item and no friends.
            Assert.Equal(5000, rc.Golds);
            Assert.Equal(200, rc.Money);
            Assert.Equal(new[] { 1 }, rc.VehicleSlots);
            Assert.Equal(1, Assert.Single(rc.Items).vehicle_id.Value);
            Assert.Empty(rc.Friends);
            Assert.True(rc.HasVehicle(1));
            Assert.False(rc.HasVehicle(2));
            Assert.Contains(rc.UserName, rc.WeekXpEvent.Names);
        }

        [Fact]
        public void CurrenciesRaiseChangesAndLevelFollowsXp()
        {
            // This Rc is never connected, so every change below comes from local calls.
            Rc rc = new Rc(this, new MMO.Client.Unity.NetSettings());
            List<string> changes = new List<string>();
            // The handlers read the property inside themselves, and the logged values, 30 and 180,
            // show that the property already holds the new value when the handler runs.
            rc.OnGoldChanges = (from, to) => changes.Add("golds " + from + ">" + to + " " + rc.Golds);
            rc.OnXpChanges = (from, to) => changes.Add("xp " + from + ">" + to + " " + rc.Xp);
            Assert.Equal(1, rc.Level);

            GameEnd end = new GameEnd();
            end.m_arAddGolds.Add("a1", 30);
            end.m_arXp.Add("a1", 180);
            end.m_arAddMoney.Add("a2", 5);
            // OnGameEnd applies only entries keyed by the given avatar id "a1", so the money for
            // a2 is ignored and Money stays 0.
            rc.OnGameEnd(end, "a1");
            // Setting Golds to the value it already has, 30, raises no second change.
            rc.Golds = 30;

            Assert.Equal(new[] { "golds 0>30 0", "xp 0>180 180" }, changes);
            Assert.Equal(0, rc.Money);
            // With 180 xp the level is 2, up from 1 at 0 xp, and with 5000 xp it is 5.
            Assert.Equal(2, rc.Level);
            rc.Xp = 5000;
            Assert.Equal(5, rc.Level);
        }

        [Fact]
        public void GuidAndMigrationAttemptsAreKeptInStorage()
        {
            Rc first = new Rc(this, new MMO.Client.Unity.NetSettings());
            string guid = first.Guid;
            // A second Rc sees the same guid, so the guid lives in storage shared by all
            // instances.
            Rc second = new Rc(this, new MMO.Client.Unity.NetSettings());

            Assert.Equal(guid, second.Guid);
            Assert.Equal(5, second.MigrateAttempts);
            // Each read of CanMigrate uses up one stored attempt: five reads succeed and the sixth
            // fails. first then reports 0 because the count is in storage, not in the instance.
            for (int i = 0; i < 5; i++)
                Assert.True(second.CanMigrate);
            Assert.False(second.CanMigrate);
            Assert.Equal(0, first.MigrateAttempts);
            Assert.Equal(guid, first.Guid);

            // Setting CanMigrate to true restores the count to 5 for every instance, and a guid
            // set on one instance is read back by the other.
            first.CanMigrate = true;
            Assert.Equal(5, second.MigrateAttempts);
            second.Guid = "other";
            Assert.Equal("other", first.Guid);
        }

        [Fact]
        public void ChatMessagesAreKeptPerChannel()
        {
            Rc rc = ConnectRc();
            List<SChatMessage> received = new List<SChatMessage>();
            rc.OnChatMessageResponce = received.Add;
            // The minute of the UTC day, matching m_time; the test expects the message time to be
            // shown in local time as H:mm.
            int now = DateTime.UtcNow.Hour * 60 + DateTime.UtcNow.Minute;

            // Stored chat messages get local ids 0 and 1 in arrival order rather than the server
            // ids 70 and 71.
            rc.OnEvent(Event(new Rc2Cl_ChatMessage() { m_channelId = 3, m_name = "ann", m_message = "hi", m_messageId = 70, m_messageType = 1, m_time = now }));
            rc.OnEvent(Event(new Rc2Cl_ChatMessage() { m_channelId = 3, m_name = "bob", m_message = "yo", m_messageId = 71, m_messageType = 1, m_time = now }));
            // The system message, type 0, is passed to the handler but not stored, and only
            // channel 3 is marked as unread.
            rc.OnEvent(Event(new Rc2Cl_ChatMessage() { m_channelId = 4, m_message = "server restart", m_messageType = 0, m_time = now }));

            Assert.Equal(new[] { 0, 1 }, rc.GetChatMessages(3).Select(m => m.m_iMessageId));
            Assert.Equal("yo", rc.GetChatMessages(3)[1].m_strMessage);
            Assert.Empty(rc.GetChatMessages(4));
            Assert.Equal(new[] { 3 }, rc.NotReadedMessages);
            Assert.Equal(3, received.Count);
            Assert.Equal(EChatMessageType.System, received[2].m_eType);
            Assert.Equal(DateTime.Now.Hour + ":" + DateTime.Now.Minute.ToString("00"), received[0].m_strTime);

            Assert.Equal(EOpRet.Success, Run(cb => Cl2Rc_ChatBan.SendRequest(rc, 3, "bob", "yo", 2, 9, cb)));
        }

        [Fact]
        public void FriendStateChanges()
        {
            Rc rc = ConnectRc();
            List<string> events = new List<string>();
            rc.OnAddFriendRequest = data => events.Add("request");
            rc.OnChangeFriendState = data => events.Add("state " + data.m_friendId);
            rc.OnFriendRemove = id => events.Add("removed " + id);

            rc.OnEvent(Event(new Rc2Cl_AddFriendRequest()));
            // A state change for a non-friend raises the handler but adds no entry.
            rc.OnEvent(Event(new Rc2Cl_ChangeFriendState() { m_friendId = 7, m_name = "ann", m_online = true, m_friend = false }));
            rc.OnEvent(Event(new Rc2Cl_ChangeFriendState() { m_friendId = 8, m_name = "bob", m_online = true, m_friend = true }));
            // An existing friend is updated in place with the new name and online flag, even
            // though m_friend is false.
            rc.OnEvent(Event(new Rc2Cl_ChangeFriendState() { m_friendId = 8, m_name = "bobby", m_online = false, m_friend = false }));
            // Removing 7, who was never a friend, raises nothing, so "removed" appears only for 8.
            rc.OnEvent(Event(new Rc2Cl_RemoveFriend() { m_id = 7 }));

            FriendInfo friend = Assert.Single(rc.Friends);
            Assert.Equal("bobby", friend.name);
            Assert.False(friend.online);
            rc.OnEvent(Event(new Rc2Cl_RemoveFriend() { m_id = 8 }));
            Assert.Empty(rc.Friends);
            Assert.Equal(new[] { "request", "state 7", "state 8", "state 8", "removed 8" }, events);
            Assert.Equal(EOpRet.Success, Run(cb => Cl2Rc_TryAddFriend.SendRequest(rc, 8, cb)));
        }

        [Fact]
        public void GroupIsCreatedUpdatedAndDropped()
        {
            Rc rc = ConnectRc();
            int requests = 0, changes = 0;
            rc.OnGroupRequest = data => requests++;
            rc.OnChangeGroupState = data => changes++;

            rc.OnEvent(Event(new Rc2Cl_GroupRequest()));
            // An ADD_MEMBER before any group exists is ignored, and Group stays null.
            rc.OnEvent(Event(new Rc2Cl_ChangeGroupState() { m_state = (byte)EGroupStateCommand.ADD_MEMBER, m_accId = 5, m_name = "eve" }));
            Assert.Null(rc.Group);
            // ADD_FRIEND starts a group; after adding eve and removing account 6, only member 5 is
            // left.
            rc.OnEvent(Event(new Rc2Cl_ChangeGroupState() { m_state = (byte)EGroupStateCommand.ADD_FRIEND, m_accId = 6, m_name = "ann" }));
            rc.OnEvent(Event(new Rc2Cl_ChangeGroupState() { m_state = (byte)EGroupStateCommand.ADD_MEMBER, m_accId = 5, m_name = "eve" }));
            rc.OnEvent(Event(new Rc2Cl_ChangeGroupState() { m_state = (byte)EGroupStateCommand.REMOVE_MEMBER, m_accId = 6 }));
            Assert.Equal(new[] { 5 }, rc.Group.Members.Keys);
            rc.OnEvent(Event(new Rc2Cl_ChangeGroupState() { m_state = (byte)EGroupStateCommand.REMOVE_FROM_GROUP }));

            Assert.Null(rc.Group);
            Assert.Equal(1, requests);
            // Every ChangeGroupState event raises the handler, including the ignored first one,
            // which makes five.
            Assert.Equal(5, changes);
            Assert.Equal(EOpRet.Success, Run(cb => Cl2Rc_TryAddToGroup.SendRequest(rc, 5, cb)));
        }

        [Fact]
        public void ShopWithTheGamesCurrencies()
        {
            Rc rc = ConnectRc();
            List<int> bought = new List<int>();
            rc.OnItemHasBeenBought = item => bought.Add(item.vehicle_id.Value);

            // Store purchases, those carrying an order and signature, are answered unpaid.
            Run(cb => rc.TryBuyVehicle(3, "order1", "sig", null, cb));
            Run(cb => rc.TryBuyMoney(100, "order2", "sig", cb));
            // The paid-store requests leave both vehicle 3 and money 200 untouched.
            Assert.False(rc.HasVehicle(3));
            Assert.Equal(200, rc.Money);

            // Stock 1 costs 25 money, taking it from 200 to 175.
            Run(cb => Cl2Rc_TryToBuyStock.SendRequest(rc, 1, cb));
            Assert.Equal(175, rc.Money);
            // Vehicle 3 bought without an order costs 50 money (175 to 125) and raises
            // OnItemHasBeenBought.
            Run(cb => rc.TryBuyVehicle(3, "", "", null, cb));
            Assert.Equal(new[] { 3 }, bought);
            Assert.True(rc.HasVehicle(3));
            Assert.Equal(125, rc.Money);

            // 1000 golds cost 10 money: golds 5000 to 6000, money 125 to 115.
            Run(cb => rc.TryBuyGold(1000, cb));
            Assert.Equal(6000, rc.Golds);
            Assert.Equal(115, rc.Money);

            // Good 1 costs 100 money and grants 30 days of VIP, counted from now.
            Run(cb => Cl2Rc_TryToBuyGood.SendRequest(rc, 1, cb));
            Assert.Equal(15, rc.Money);
            Assert.InRange((rc.VipExpires - DateTime.UtcNow).TotalDays, 29.9, 30);
        }

        [Fact]
        public void SaleEventIsKeptAndRaised()
        {
            // No connection is needed, because the sale comes in as an event.
            Rc rc = new Rc(this, new MMO.Client.Unity.NetSettings());
            string raised = null;
            rc.OnStartSales = (token, vehicleId) => raised = token + " " + vehicleId;

            rc.OnEvent(Event(new Rc2Cl_StartSale() { m_saleToken = "t1", m_vehicleId = 3 }));

            Assert.Equal("t1", rc.SalesInfo.token);
            Assert.Equal(3, rc.SalesInfo.vehicleId);
            Assert.Equal("t1 3", raised);
        }

        [Fact]
        public void SlotsAreBoughtAndChanged()
        {
            Rc rc = ConnectRc();
            int changed = 0;
            rc.OnSlotChanged = () => changed++;

            // Buying a slot with coins adds an empty slot, shown as 0.
            Run(cb => Cl2Rc_TryToBuySlot.SendRequest(rc, "coins", cb));
            Assert.Equal(new[] { 1, 0 }, rc.VehicleSlots);
            Run(cb => Cl2Rc_TryToChangeSlot.SendRequest(rc, 1, 1, cb));
            Run(cb => Cl2Rc_TryToChangeSlot.SendRequest(rc, 2, 0, cb));

            // Only one of the two change requests fills the second slot, and OnSlotChanged is
            // raised once.
            Assert.Equal(new[] { 1, 1 }, rc.VehicleSlots);
            Assert.Equal(1, changed);
        }

        [Fact]
        public void UpgradeRunsAndTheManagerEndsIt()
        {
            Rc rc = ConnectRc();
            int finished = 0;
            rc.OnFihishUpgrade = () => finished++;

            Run(cb => Cl2Rc_TryStartUpgrade.SendRequest(rc, EUpgradeType.Armor, 1, false, cb));
            // A running upgrade marks the item's armor level -1, and starting it costs 300 golds
            // (5000 to 4700).
            Assert.Equal(-1, rc.Items[0].upgrade_armor.Value);
            Assert.Equal(EUpgradeType.Armor, rc.ActiveUpgrade.UpgradeType);
            Assert.Equal(4700, rc.Golds);

            // The upgrade manager finishes the upgrade during Pump: it sets armor to 1, raises
            // OnFihishUpgrade once and records vehicle 1 in LastUpgradeInfo.
            Pump(() => rc.ActiveUpgrade == null);
            Assert.Equal(1, rc.Items[0].upgrade_armor.Value);
            Assert.Equal(1, finished);
            Assert.Equal(1, rc.LastUpgradeInfo[(byte)RcEvents.ParameterCode.VehicleId]);
        }

        [Fact]
        public void RunningUpgradeIsFoundAtConnectAndEndedWithMoney()
        {
            ConnectRc();
            Run(cb => Cl2Rc_TryStartUpgrade.SendRequest(m_rc, EUpgradeType.Gun, 1, false, cb));
            // A second start while the gun upgrade is running is refused, so the engine level
            // stays 0.
            Run(cb => Cl2Rc_TryStartUpgrade.SendRequest(m_rc, EUpgradeType.Engine, 1, false, cb));
            Assert.Equal(0, m_rc.Items[0].upgrade_engine.Value);

            // A fresh connection reads the running gun upgrade back from the server, with the gun
            // level still -1.
            Rc again = ConnectRc();
            Assert.Equal(EUpgradeType.Gun, again.ActiveUpgrade.UpgradeType);
            Assert.Equal(-1, again.Items[0].upgrade_gun.Value);
            // Passing true ends the upgrade at once; ActiveUpgrade clears and the gun reaches
            // level 1.
            Run(cb => Cl2Rc_TryEndUpgrade.SendRequest(again, EUpgradeType.Gun, again.ActiveUpgrade.ItemId, true, cb));
            Assert.Null(again.ActiveUpgrade);
            Assert.Equal(1, again.Items[0].upgrade_gun.Value);
        }

        [Fact]
        public void ItemUpgradeChangeEvent()
        {
            Rc rc = ConnectRc();
            int seen = -1;
            rc.OnChangeItemUpgrade = data => seen = rc.Items[0].upgrade_tower.Value;

            rc.OnEvent(Event(new Rc2Cl_ChangeItemUpgrade() { m_vehicleId = 1, m_upgradeTower = 2, m_upgradeGun = 1 }));

            // The handler saw tower level 0, so it runs before the item takes the event's values.
            Assert.Equal(0, seen);
            Assert.Equal(2, rc.Items[0].upgrade_tower.Value);
            Assert.Equal(1, rc.Items[0].upgrade_gun.Value);
        }

        [Fact]
        public void DailyBonusRenameAndAds()
        {
            Rc rc = ConnectRc();

            Run(cb => Cl2Rc_TryToPickupDailyBonus.SendRequest(rc, cb));
            Assert.Equal(5100, rc.Golds);
            Assert.True(rc.AvaliablePickupGiftTime > DateTime.UtcNow.AddHours(23));
            Run(cb => Cl2Rc_TryToPickupDailyBonus.SendRequest(rc, cb));
            Assert.Equal(5100, rc.Golds);

            Run(cb => Cl2Rc_TryChangeName.SendRequest(rc, "tanker", cb));
            Assert.Equal(190, rc.Money);
            Assert.Equal(EOpRet.Success, Run(cb => Cl2Rc_StartRevardedAds.SendRequest(rc, cb)));
        }

        [Fact]
        public void MigrationBringsTheOtherAccount()
        {
            Rc first = ConnectRc();
            string firstGuid = first.Guid;
            Run(cb => Cl2Rc_TryMigrate.SendRequest(first, EGamePlatfrom.GooglePlay, "gp1", "dev1", cb));

            // Guid is in shared storage, so a new guid here means the next ConnectRc works with a
            // different account.
            first.Guid = System.Guid.NewGuid().ToString();
            Rc second = ConnectRc();
            Hashtable migrated = null;
            second.OnMigrateAccount = data => migrated = data;
            Run(cb => Cl2Rc_TryMigrate.SendRequest(second, EGamePlatfrom.GooglePlay, "gp1", "dev2", cb));

            // Migrating the same platform id "gp1" from another device hands back the first
            // account's guid and vehicles through OnMigrateAccount.
            Assert.Equal(firstGuid, migrated["guid"]);
            Assert.Equal(new[] { 1 }, migrated["vehicles"]);
        }

        [Fact]
        public void AddItemWithoutUpdateLeavesVehiclesAlone()
        {
            Rc rc = new Rc(this, new MMO.Client.Unity.NetSettings());
            rc.Items = new List<StaticData.item>();
            rc.AddItem(Login.ToItem(new SItemInfo() { m_id = 1, m_vehicleId = 2 }), false);
            rc.AddItem(Login.ToItem(new SItemInfo() { m_id = 2, m_vehicleId = 3 }));
            rc.AddItem(Login.ToItem(new SItemInfo() { m_id = 3, m_vehicleId = 1 }), false);

            // Vehicle 2 was added without an update but is owned after the default call that
            // follows, while vehicle 1, added last without an update, is not; all three items are
            // stored either way.
            Assert.True(rc.HasVehicle(2));
            Assert.True(rc.HasVehicle(3));
            Assert.False(rc.HasVehicle(1));
            Assert.Equal(3, rc.Items.Count);
        }

        [Fact]
        public void JoinGameEventAsksToJoin()
        {
            Rc rc = ConnectRc();
            string asked = null;
            rc.OnRequestJoinGame = (host, level) => asked = host + " " + level;

            m_server.ExecuteLine("Rc2Cl_JoinGame m_host=" + Address + " m_levelName=arena");
            Pump(() => asked != null);

            Assert.Equal(Address + " arena", asked);
        }

        [Fact]
        public void OpManagerRefusesUnregisteredAndAnswersFirstInFirstOut()
        {
            Rc rc = ConnectRc();
            // m_peer is private, so reflection is used to reach the peer's OpManager and feed it
            // responses directly.
            MMO.Client.Unity.Peer peer = (MMO.Client.Unity.Peer)typeof(Rc).GetField("m_peer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(rc);
            List<string> done = new List<string>();

            // Move is not registered with Rc, so the request is refused.
            Assert.False(rc.RequestOperation(EType.Move, new Login.Handler(rc), null));
            Cl2Rc_TryChangeName.SendRequest(rc, "a", (h, r) => done.Add("a " + r));
            Cl2Rc_TryChangeName.SendRequest(rc, "b", (h, r) => done.Add("b " + r));
            Dictionary<byte, object> money = new Dictionary<byte, object>() { { 1, 77 } };
            // Responses go to pending requests oldest first: the Failed answer goes to "a" and
            // leaves money at 200, and the Ok answer goes to "b" and sets money to 77 from key 1.
            Assert.True(peer.OpManager.OnOperationResponsed(EType.S2Cl_TryChangeName, money, ReturnCode.Failed));
            Assert.Equal(200, rc.Money);
            Assert.True(peer.OpManager.OnOperationResponsed(EType.S2Cl_TryChangeName, money, ReturnCode.Ok));
            // No request is pending any more, so a third response returns false.
            Assert.False(peer.OpManager.OnOperationResponsed(EType.S2Cl_TryChangeName, money, ReturnCode.Ok));

            Assert.Equal(new[] { "a Failed", "b Success" }, done);
            Assert.Equal(77, rc.Money);
        }
    }
}
