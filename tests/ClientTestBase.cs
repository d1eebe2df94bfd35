using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ExitGames.Client.Photon;
using MMO.Client.Unity;
using MMO.Client.Unity.IoC;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;
using MMO.Common;
using MMO.Common.NetData;
using UnityEngine;
using Xunit;

// Rc.Instance is one for the process, so the client tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the stand-in server on a free port, and connects the reception and the game to it
    /// the way the start does; every listener call is written to m_log.
    /// </summary>
    public abstract class ClientTestBase : IRcListener, IGameListener, IDisposable
    {
        protected readonly MMOServer.Server m_server = new MMOServer.Server(0);
        protected readonly List<string> m_log = new List<string>();
        protected Rc m_rc;
        protected NetGame m_game;

        protected ClientTestBase()
        {
            Container.Instance.Register<ILocalStorage>(new LocalStorage(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString())));
            m_server.Start();
        }

        protected string Address { get { return "127.0.0.1:" + m_server.Port; } }

        /// <summary>
        /// A reception client, connected and logged in.
        /// </summary>
        protected Rc ConnectRc()
        {
            m_rc = new Rc(this, new NetSettings() { ServerAddress = Address });
            Assert.True(m_rc.Init(new Peer(m_rc)));
            Pump(() => m_rc.Token != null && m_rc.WeekXpEvent != null);
            return m_rc;
        }

        /// <summary>
        /// A game client in the world with vehicle 1.
        /// </summary>
        protected NetGame ConnectGame()
        {
            m_game = new NetGame(this, 1);
            Assert.True(m_game.Connect(Address));
            Pump(() => m_game.Avatar != null);
            return m_game;
        }

        /// <summary>
        /// Runs the frames, by default the reception's and the game's updates, until done.
        /// </summary>
        protected void Pump(Func<bool> done, Action update = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                if (update != null)
                    update();
                if (update == null && m_rc != null)
                    m_rc.Update();
                if (update == null && m_game != null)
                    m_game.Update();
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Sends a request with a finish callback and waits for its result.
        /// </summary>
        protected EOpRet Run(Action<Action<IOperationHandler, EOpRet>> send)
        {
            EOpRet? ret = null;
            send((handler, result) => ret = result);
            Pump(() => ret.HasValue);
            return ret.Value;
        }

        /// <summary>
        /// The event as the peer hands it to its listener.
        /// </summary>
        protected static EventData Event(object data)
        {
            Dictionary<byte, object> parameters = Data.WriteData(data);
            return new EventData() { Code = (byte)parameters[(byte)MMO.Common.Operations.EParameters.DataTypeCode], Parameters = parameters };
        }

        public void Dispose()
        {
            m_server.Stop();
        }

        public void OnConnect()
        {
            m_log.Add("connect");
            MMO.Client.Unity.Operations.Login.SendRequest(m_rc, m_rc.Guid);
        }

        public void OnLogining(int iAccountId, string strToken) { m_log.Add("login " + iAccountId); }
        public void OnDisconnect(StatusCode returnCode) { m_log.Add("disconnect " + returnCode); }
        public bool IsDebugLogEnabled { get { return false; } }
        public void LogDebug(NetGame game, string message) { }
        public void LogError(NetGame game, string message) { m_log.Add("error " + message); }
        public void OnConnect(NetGame game) { m_log.Add("game connect"); }
        public void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos) { m_log.Add("spawn " + item.Id + " " + strPrefabName); }
        public void OnDisconnect(NetGame game, StatusCode returnCode) { m_log.Add("game disconnect " + returnCode); }
        public void OnItemAdded(NetGame game, Item item) { m_log.Add("added " + item.Id); }
        public void OnItemRemoved(NetGame game, Item item) { m_log.Add("removed " + item.Id); }
        public void OnSceneObjectAdded(SceneObjectWrapper so) { m_log.Add("scene " + so.Id); }
        public void ShowKillInfo(NetGame game, string killer, string target, bool killerIsAi, bool targetIsAi) { m_log.Add("kill " + killer + " " + target + " " + killerIsAi + " " + targetIsAi); }
        public void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo) { m_log.Add("end " + iWinnerTeam + " " + arPlayersInfo.Count); }
    }
}
