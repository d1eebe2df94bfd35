/*
 * Drives the client game session, NetGame, against the test server from ClientTestBase. It covers
 * connecting, item replication, server-side item updates, weapon cooldowns, scene objects, game
 * end, kills and a full NetClient start. Most tests call ConnectGame and then push server events
 * straight into m_game.OnEvent through Event(...), so the assertions right after them see the
 * result at once. Tests that need a real network round trip call Pump with a condition on the
 * game's state. m_log collects the lines the game reports through the test base, and its content
 * and order are part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MMO.Client.Unity;
using MMO.Client.Unity.GameStates;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.World.Objects;
using MMO.Common;
using MMO.Common.NetData;
using UnityEngine;
using Xunit;
using EChangeAiStateType = MMO.Common.Operations.EChangeAiStateType;
using EType = MMO.Common.Operations.EType;

namespace Tests
{
    public class NetGameTests : ClientTestBase
    {
        /// <summary>
        /// Builds a property dictionary from alternating key/value arguments; every key goes
        /// through Convert.ToByte, so enum members such as ItemFields.Team and plain ints both
        /// work. For example, Props(ItemFields.Team, 2) gives one entry. An odd argument count
        /// throws IndexOutOfRangeException on the last pair, a repeated key throws from
        /// Dictionary.Add, and a key above 255 throws OverflowException.
        /// </summary>
        static Dictionary<byte, object> Props(params object[] pairs)
        {
            Dictionary<byte, object> props = new Dictionary<byte, object>();
            for (int i = 0; i < pairs.Length; i += 2)
                props.Add(Convert.ToByte(pairs[i]), pairs[i + 1]);
            return props;
        }

        /// <summary>
        /// Pushes an ItemSubscribed event for one item in interest area `area` at property revision
        /// `revision`; the event always names "f1" as m_avatarsItemId and places the item at x = 3
        /// unless told otherwise. A null replication becomes an empty dictionary, so the event
        /// never carries null.
        /// </summary>
        void Subscribe(string id, EItemType type, byte area, int revision, Dictionary<byte, object> replication = null, float x = 3)
        {
            m_game.OnEvent(Event(new ItemSubscribed() { m_itemId = id, m_itemType = (byte)type, m_avatarsItemId = "f1", m_interestAreaId = area, m_propertiesRevision = revision, m_positionX = x, m_replication = replication ?? Props() }));
        }

        /// <summary>
        /// Returns null rather than throwing when the game holds no item of that type and id, which
        /// lets tests assert removal with Assert.Null.
        /// </summary>
        Item Get(EItemType type, string id)
        {
            Item item;
            return m_game.TryGetItem(type, id, out item) ? item : null;
        }

        [Fact]
        public void ConnectsEntersTheWorldAndDisconnects()
        {
            NetGame game = new NetGame(this, 1);
            Assert.Equal(GameState.Disconnected, game.State);
            // Connect returns false for an address it cannot use and true for the test server,
            // after which the state is WaitForConnect until the handshake finishes.
            Assert.False(game.Connect("nowhere"));
            Assert.True(game.Connect(Address));
            Assert.Equal(GameState.WaitForConnect, game.State);
            m_game = game;
            Pump(() => game.Avatar != null);

            Assert.Equal(GameState.Connected, game.State);
            // The log order is fixed: the connection first, then the avatar is added, then it is
            // spawned with its prefab name.
            Assert.Equal(new[] { "game connect", "added avatar1", "spawn avatar1 tank_scout" }, m_log);
            Assert.Same(game.Avatar, Get(EItemType.Avatar, "avatar1"));
            Assert.True(game.Avatar.IsMine);

            // Stopping the server ends the session from the server's side, so the fourth log line
            // carries the reason DisconnectByServer.
            m_server.Stop();
            Pump(() => game.State == GameState.Disconnected);
            Assert.Equal("game disconnect DisconnectByServer", m_log[3]);
            // After the disconnect an operation request returns false instead of being sent.
            Assert.False(game.RequestOperation(EType.Move, new MMO.Client.Unity.Operations.Move.Handler(game), null, false));
        }

        [Fact]
        public void ItemsAreReplicated()
        {
            ConnectGame();
            // An avatar whose id is not the player's becomes a ForeignItem; it stays invisible
            // until the ItemProperties event sets its properties.
            Subscribe("f1", EItemType.Avatar, 1, 0);
            Item foreign = Get(EItemType.Avatar, "f1");
            Assert.IsType<ForeignItem>(foreign);
            Assert.False(foreign.IsMine);
            Assert.False(foreign.IsVisible);

            m_game.OnEvent(Event(new ItemProperties() { m_itemId = "f1", m_revisionId = 2, m_properties = Props(ItemFields.Team, 2) }));
            Assert.True(foreign.IsVisible);
            // The bullet names f1 as its caster, so it takes f1's team, 2, set just before; once
            // f1 is destroyed the same bullet reports team -1.
            Subscribe("b1", EItemType.Bullet, 1, 0, Props(ReplicationFields.WeaponId, 1, ReplicationFields.CasterItemId, "f1"));
            Subscribe("d1", EItemType.Drop, 1, 0, Props(ReplicationFields.DropType, (byte)2, ReplicationFields.DropCount, 5));
            // Type 7 is not handled, so no item is created for it.
            Subscribe("x1", (EItemType)7, 1, 0);
            Assert.Null(Get((EItemType)7, "x1"));
            Bullet bullet = (Bullet)Get(EItemType.Bullet, "b1");
            Assert.Equal(2, bullet.Team);
            Assert.Same(foreign, bullet.Caster);
            Assert.Equal(5, ((Drop)Get(EItemType.Drop, "d1")).m_dropCount);

            // f1 was subscribed only in area 1, so leaving that area destroys it. Destroying the
            // unknown id d9 adds nothing to the log, which is why the last two lines are the two
            // removals.
            m_game.OnEvent(Event(new ItemUnsubscribed() { m_itemId = "f1", m_interestAreaId = 1 }));
            m_game.OnEvent(Event(new ItemDestroyed() { m_itemId = "d1", m_itemType = (byte)EItemType.Drop }));
            m_game.OnEvent(Event(new ItemDestroyed() { m_itemId = "d9", m_itemType = (byte)EItemType.Drop }));
            Assert.True(foreign.IsDestroyed);
            Assert.Null(Get(EItemType.Drop, "d1"));
            Assert.Equal(-1, bullet.Team);
            Assert.Equal(new[] { "removed f1", "removed d1" }, m_log.GetRange(m_log.Count - 2, 2));
        }

        [Fact]
        public void SubscribeAgainChecksTheRevision()
        {
            MyItem avatar = ConnectGame().Avatar;
            Subscribe("f1", EItemType.Avatar, 1, 5);
            Item foreign = Get(EItemType.Avatar, "f1");
            // A second subscription in another area with the same revision 5 still moves the item
            // to x = 4 but leaves it invisible.
            Subscribe("f1", EItemType.Avatar, 2, 5, null, 4);
            Assert.False(foreign.IsVisible);
            Assert.Equal(4f, foreign.Position.x);
            // A subscription whose revision, 0, differs from the stored 5 makes the item visible.
            Subscribe("f1", EItemType.Avatar, 3, 0, null, 5);
            Assert.True(foreign.IsVisible);
            // The player's own avatar is not moved by a subscribe: its x stays 0 instead of 8, and
            // it remains visible.
            Subscribe(avatar.Id, EItemType.Avatar, 2, 7, null, 8);
            // Area 9 was never one of f1's areas, yet the test expects f1 to be gone afterwards.
            m_game.OnEvent(Event(new ItemUnsubscribed() { m_itemId = "f1", m_interestAreaId = 9 }));

            Assert.Equal(0f, avatar.Position.x);
            Assert.True(avatar.IsVisible);
            Assert.Null(Get(EItemType.Avatar, "f1"));
        }

        [Fact]
        public void ItemUpdatesFromTheServer()
        {
            MyItem avatar = ConnectGame().Avatar;
            // The move and look requests go to the test server, and Pump waits until the replies
            // have set the position, the look target and the Name property.
            Assert.True(avatar.RequestMove(new Vector3(4, 0, 6), new Vector3(0, 0, 1), true));
            Assert.True(avatar.RequestLookToPoint(new Vector3(1, 2, 3)));
            avatar.GetProperties();
            Pump(() => avatar.Position.z == 6 && avatar.LookTarget.y == 2 && avatar.Property.ContainsKey((byte)ItemFields.Name));

            m_game.OnEvent(Event(new ItemChangeState() { m_itemId = avatar.Id, m_iNewState = (int)EItemStates.Moving }));
            m_game.OnEvent(Event(new ItemTeleport() { m_itemId = avatar.Id, m_fTargetX = 9, m_fRotation = 90 }));
            // At revision 3, KillCount feeds KillsStats, DeathStats stays 0 and CurrWeapon 10
            // selects the weapon record with id 10.
            m_game.OnEvent(Event(new ItemPropertiesChanged() { m_itemId = avatar.Id, m_revisionId = 3, m_newValues = Props(ItemFields.KillCount, 2, ItemFields.CurrWeapon, 10) }));

            Assert.Equal(EItemStates.Moving, avatar.State);
            Assert.Equal(9f, avatar.Position.x);
            Assert.Equal(90f, avatar.Rotation);
            Assert.Equal(2, avatar.KillsStats);
            Assert.Equal(0, avatar.DeathStats);
            Assert.Equal(3, avatar.PropertyRevision);
            Assert.Equal(10, avatar.CurrWeapon.DbRecord.id.Value);
        }

        [Fact]
        public void AttacksWaitForTheWeaponCooldown()
        {
            MyItem avatar = ConnectGame().Avatar;
            Vector3 zero = new Vector3(0, 0, 0);

            // The first attack starts the cooldown, so an immediate second one fails. The
            // alternate attack fails while no AltWeapon is set.
            Assert.True(avatar.TryAttack(zero, zero));
            Assert.False(avatar.TryAttack(zero, zero));
            Assert.False(avatar.TryAltAttack(zero, zero));
            m_game.OnEvent(Event(new ItemPropertiesChanged() { m_itemId = avatar.Id, m_newValues = Props(ItemFields.AltWeapon, 5) }));
            Assert.True(avatar.TryAltAttack(zero, zero));
            // An AltWeapon value of -1 clears the alternate weapon to null.
            m_game.OnEvent(Event(new ItemPropertiesChanged() { m_itemId = avatar.Id, m_newValues = Props(ItemFields.AltWeapon, -1) }));
            Assert.Null(avatar.AltWeapon);
            Assert.True(avatar.TryCreateExplosion(zero, "b1"));

            Subscribe("f1", EItemType.Avatar, 1, 0);
            ForeignItem foreign = (ForeignItem)Get(EItemType.Avatar, "f1");
            // A foreign item cannot attack until its HitPoints property arrives; after HitPoints
            // 50 it can.
            Assert.False(foreign.TryAttack(zero, zero));
            m_game.OnEvent(Event(new ItemProperties() { m_itemId = "f1", m_properties = Props(ItemFields.HitPoints, 50) }));
            Assert.True(foreign.TryAttack(zero, zero));
        }

        [Fact]
        public void SceneObjectsAndInteractors()
        {
            ConnectGame();
            // The first replication of object 4 creates its wrapper and logs "scene 4"; later
            // replications only update Data, so the line appears once.
            m_game.OnEvent(Event(new SceneObjectReplication() { m_objectId = 4, m_data = Props(1, "closed") }));
            SceneObjectWrapper door = m_game.Scene.Objects[4];
            List<object> events = new List<object>();
            // The handler receives only SceneObjectEvent data, not replication updates, so it
            // collects "bang" alone.
            door.OnEvent = (so, data) => events.Add(data[1]);
            m_game.OnEvent(Event(new SceneObjectReplication() { m_objectId = 4, m_data = Props(1, "open") }));
            m_game.OnEvent(Event(new SceneObjectEvent() { m_objectId = 4, m_data = Props(1, "bang") }));
            // Object 5 was never replicated, so its event is dropped.
            m_game.OnEvent(Event(new SceneObjectEvent() { m_objectId = 5, m_data = Props(1, "lost") }));
            m_game.OnEvent(Event(new CreateInteractor() { m_interactorId = "i1", m_interactorType = 2 }));
            m_game.OnEvent(Event(new CreateInteractor() { m_interactorId = "i2", m_interactorType = 3 }));
            // Interactors are keyed by id, so destroying i1 leaves only i2.
            m_game.OnEvent(Event(new DestroyInteractor() { m_interactorId = "i1" }));

            Assert.Single(m_log, "scene 4");
            Assert.Equal("open", door.Data[1]);
            Assert.Equal(new object[] { "bang" }, events);
            Assert.Equal(new[] { "i2" }, m_game.Scene.Interactors.Keys);
        }

        [Fact]
        public void GameEndRewardsTheAvatarAndReportsThePlayers()
        {
            // The Rc connection is made first so that the game end can change its currencies.
            Rc rc = ConnectRc();
            string avatarId = ConnectGame().Avatar.Id;
            GameEnd end = new GameEnd() { m_winnerTeam = 2 };
            // Only the entry for this avatar's id is applied, so golds go from 5000 to 5010 and
            // f1's 99 is ignored.
            end.m_arAddGolds.Add(avatarId, 10);
            end.m_arAddGolds.Add("f1", 99);

            // The game end travels through the real server path, while the other two events are
            // pushed directly; Pump waits for the end log line.
            m_server.SendEvent(end);
            // Spending 50 takes money from the starting 200 down to 150.
            m_game.OnEvent(Event(new Sv2Cl_SpentMoney() { m_currentSpentMoney = 50 }));
            m_game.OnEvent(Event(new WorldExited()));
            Pump(() => m_log.Contains("end 2 1"));

            Assert.Equal(5010, rc.Golds);
            Assert.Equal(150, rc.Money);
        }

        [Fact]
        public void KillInfoWhenAnAvatarDies()
        {
            MyItem avatar = ConnectGame().Avatar;
            // Sets the player's name directly at revision 1 so that the kill line can name the
            // killer.
            avatar.OnSetPropertiesFromSv(Props(ItemFields.Name, "me"), 1);
            Subscribe("f1", EItemType.Avatar, 1, 0);
            m_game.OnEvent(Event(new ItemProperties() { m_itemId = "f1", m_properties = Props(ItemFields.Name, "bot", ItemFields.IsAi, true) }));

            // A Moving change naming a killer logs nothing, and a Dead change whose old state is
            // already Dead logs nothing either, so only the middle event yields a kill line.
            m_game.OnEvent(Event(new ItemChangeState() { m_itemId = "f1", m_iNewState = (int)EItemStates.Moving, m_killerId = avatar.Id }));
            m_game.OnEvent(Event(new ItemChangeState() { m_itemId = "f1", m_iNewState = (int)EItemStates.Dead, m_killerId = avatar.Id }));
            m_game.OnEvent(Event(new ItemChangeState() { m_itemId = "f1", m_iNewState = (int)EItemStates.Dead, m_iOldState = (int)EItemStates.Dead, m_killerId = avatar.Id }));
            // The game has no handler for Rc2Cl_JoinGame, so it logs an error as its last line.
            m_game.OnEvent(Event(new Rc2Cl_JoinGame()));

            Assert.Single(m_log, "kill me bot False True");
            Assert.Equal(EItemStates.Dead, Get(EItemType.Avatar, "f1").State);
            Assert.Equal("error Can't find handler for Rc2Cl_JoinGame", m_log[m_log.Count - 1]);
        }

        [Fact]
        public void ChangeAiStateIsAnswered()
        {
            ConnectGame();
            // The test server answers the change-AI-state request with Success.
            Assert.Equal(EOpRet.Success, Run(cb => MMO.Client.Unity.Operations.Cl2Sv_ChangeAiState.SendRequest(m_game, "f1", EChangeAiStateType.Aim, 1, "avatar1", cb)));
        }

        [Fact]
        public void StartConnectsLogsInAndJoinsTheGame()
        {
            // NetClient reports the login and spawn on the console, so output is captured here;
            // the finally block restores the console even when an assertion fails.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                NetClient client = new NetClient() { ServerAddress = Address };
                client.Start();
                // client.Update is passed to Pump because the client drives its own Rc and Game.
                Pump(() => client.Rc.Token != null, client.Update);
                Assert.Equal(ERcConnectState.CONNECT, client.Rc.ConnectState);
                Assert.Contains("Logged in: account " + client.Rc.AccountId, output.ToString());

                // The server pushes a join-game command, after which the client creates its Game
                // and connects to the given host.
                m_server.ExecuteLine("Rc2Cl_JoinGame m_host=" + Address + " m_levelName=arena");
                Pump(() => client.Game != null && client.Game.Avatar != null, client.Update);
                Assert.Equal(GameState.Connected, client.Game.State);
                Assert.Contains("Spawned avatar1 (tank_scout)", output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
