/*
 * Sends a weapon shot for an item to the game server: the weapon id, the spawn point and the
 * direction, each vector split into x, y and z. It goes unreliably, so a lost shot is not resent.
 * The handler does nothing with the reply and returns Success.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class TryAttack : MMO.Common.Operations.TryAttack
    {
        /// <summary>
        /// Fires the item's weapon from a spawn point in a direction.
        /// </summary>
        public static Handler SendRequest(NetGame game, Item item, int iWeaponId, Vector3 vSpawnPos, Vector3 vDir, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = item.Id;
            handler.Request.m_weaponId = iWeaponId;
            handler.Request.m_spawnX = vSpawnPos.x;
            handler.Request.m_spawnY = vSpawnPos.y;
            handler.Request.m_spawnZ = vSpawnPos.z;
            // vDir is sent as given; it is not normalized here.
            handler.Request.m_dirX = vDir.x;
            handler.Request.m_dirY = vDir.y;
            handler.Request.m_dirZ = vDir.z;
            // The false flag means Photon does not guarantee delivery, unlike Login or
            // EnterToWorld.
            game.RequestOperation(EType.TryAttack, handler, callback, false);
            return handler;
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly NetGame m_game;

            public Handler(NetGame game) : base(new Request(), new Response())
            {
                m_game = game;
            }

            public override EOpRet OnStart()
            {
                // The reply is not read; Success is returned whatever it holds.
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
