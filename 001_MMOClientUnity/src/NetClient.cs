/*
 * Drives the client from a Unity MonoBehaviour. Start builds the reception connection (Rc), and
 * each frame Update services it and any joined game. Once the reception connects, a login is sent.
 * When the reception asks to join a game, a NetGame is created with the vehicle of the first slot
 * and connected to the given host. This class is both the reception and the game listener, and it
 * only writes each callback to the Unity log.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;

namespace MMO.Client.Unity
{
    /// <summary>
    /// Sets the client going: connects to the reception at ServerAddress, logs in once connected,
    /// and joins the game the reception sends it to. Every callback is logged.
    /// </summary>
    public class NetClient : MonoBehaviour, IRcListener, IGameListener
    {
        /// <summary>
        /// Public field, so Unity can set it in the inspector; Start reads it only once, when it
        /// builds Rc.
        /// </summary>
        public string ServerAddress = "127.0.0.1:5055";

        public Rc Rc { get; private set; }
        public NetGame Game { get; private set; }

        public void Start()
        {
            Rc = new Rc(this, new NetSettings() { ServerAddress = ServerAddress });
            // Subscribing before Init means a join request cannot arrive before the handler is
            // attached.
            Rc.OnRequestJoinGame += OnRequestJoinGame;
            // When Init fails, Rc still exists, so Update keeps calling Rc.Update.
            if (!Rc.Init(new Peer(Rc)))
                Debug.LogError("Invalid server address: " + ServerAddress);
        }

        public void Update()
        {
            Rc.Update();
            // Game stays null until the reception asks to join, so only Rc is serviced before
            // that.
            if (Game != null)
                Game.Update();
        }

        /// <summary>
        /// Enters the game with the vehicle of the first slot.
        /// </summary>
        private void OnRequestJoinGame(string strHost, string strLevelName)
        {
            Debug.Log("Joining " + strLevelName + " at " + strHost);
            // VehicleSlots is filled by the Login handler, so it must hold at least one entry
            // before a join request arrives.
            Game = new NetGame(this, Rc.VehicleSlots[0]);
            if (!Game.Connect(strHost))
                Debug.LogError("Invalid game address: " + strHost);
        }

        #region IRcListener

        public void OnConnect()
        {
            Debug.Log("Reception connected, logging in");
            // Login uses Rc.Guid; its handler fills the account on Rc and then calls OnLogining
            // below.
            Operations.Login.SendRequest(Rc, Rc.Guid);
        }

        public void OnLogining(int iAccountId, string strToken)
        {
            Debug.Log("Logged in: account " + iAccountId + " " + Rc.UserName + ", golds " + Rc.Golds + ", money " + Rc.Money + ", level " + Rc.Level);
        }

        public void OnDisconnect(StatusCode returnCode)
        {
            Debug.Log("Reception disconnected: " + returnCode);
        }

        #endregion

        #region IGameListener

        /// <summary>
        /// Always true, so NetGame.DebugReturn forwards every Photon debug message to LogDebug.
        /// </summary>
        public bool IsDebugLogEnabled { get { return true; } }

        public void LogDebug(NetGame game, string message)
        {
            Debug.Log(message);
        }

        public void LogError(NetGame game, string message)
        {
            Debug.LogError(message);
        }

        public void OnConnect(NetGame game)
        {
            Debug.Log("Game connected, entering the world");
        }

        public void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos)
        {
            Debug.Log("Spawned " + item.Id + " (" + strPrefabName + ") at " + pos);
        }

        public void OnDisconnect(NetGame game, StatusCode returnCode)
        {
            Debug.Log("Game disconnected: " + returnCode);
        }

        public void OnItemAdded(NetGame game, Item item)
        {
            Debug.Log("Item added: " + item.Type + " " + item.Id);
        }

        public void OnItemRemoved(NetGame game, Item item)
        {
            Debug.Log("Item removed: " + item.Type + " " + item.Id);
        }

        public void OnSceneObjectAdded(SceneObjectWrapper so)
        {
            Debug.Log("Scene object added: " + so.Id);
        }

        public void ShowKillInfo(NetGame game, string killer, string target, bool killerIsAi, bool targetIsAi)
        {
            Debug.Log(killer + " killed " + target);
        }

        /// <summary>
        /// arPlayersInfo is built by NetGame.OnGameEnd from the avatars it knows, with ids, names,
        /// teams, kills and deaths.
        /// </summary>
        public void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo)
        {
            Debug.Log("Game over, team " + iWinnerTeam + " wins; " + arPlayersInfo.Count + " players");
        }

        #endregion
    }
}
