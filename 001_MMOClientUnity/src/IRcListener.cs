/*
 * Callbacks for connecting, logging in with an account id and token, and disconnecting with a
 * status code.
 */
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity
{
    public interface IRcListener
    {
        void OnConnect();
        void OnLogining(int iAccountId, string strToken);
        void OnDisconnect(StatusCode returnCode);
    }
}
