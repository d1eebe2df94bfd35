/*
 * Pairs an operation handler with the callback that receives that handler and its EOpRet result
 * when the operation finishes.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.World.Objects;
using ExitGames.Client.Photon;
using MMO.Client.Unity.GameStates;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.World;
using MMO.Common;
using MMO.Client.Unity.World.Rules;

namespace MMO.Client.Unity
{
    public struct ActiveOperationData
    {
        public IOperationHandler m_handler;
        public Action<IOperationHandler, EOpRet> m_finishCallback;
    }
}
