/*
 * Callbacks a NetGame uses to report outward: logging, with a flag for debug output, connection
 * and disconnection, spawning the local player, items added or removed, scene objects added, kill
 * messages and the end of a game. Connected calls LogError here when an event cannot be handled.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

using MMO.Client.Unity.Items;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;

namespace MMO.Client.Unity
{
    public interface IGameListener
    {
        bool IsDebugLogEnabled { get; }
        void LogDebug(NetGame game, string message);
        void LogError(NetGame game, string message);
        void OnConnect(NetGame game);
        void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos);
        void OnDisconnect(NetGame game, StatusCode returnCode);
        void OnItemAdded(NetGame game, Item item);
        void OnItemRemoved(NetGame game, Item item);
        void OnSceneObjectAdded(SceneObjectWrapper so);
        void ShowKillInfo(NetGame game, string killer, string target, bool killerIsAi, bool targetIsAi);
        void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo);
    }
}
