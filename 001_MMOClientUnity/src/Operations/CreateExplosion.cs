/*
 * Client side of the explosion report. SendRequest copies the item's id, the explosion point split
 * into x, y and z, and the bullet id into a request and sends it to the game server. The handler
 * ignores the empty response.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class CreateExplosion : MMO.Common.Operations.CreateExplosion
    {
        /// <summary>
        /// Reports where the item's bullet exploded.
        /// </summary>
        public static Handler SendRequest(NetGame game, Item item, Vector3 vPos, string strBulletId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = item.Id;
            handler.Request.m_positionX = vPos.x;
            handler.Request.m_positionY = vPos.y;
            handler.Request.m_positionZ = vPos.z;
            handler.Request.m_bulletId = strBulletId;
            // Sent unreliably, so Photon does not resend a lost report.
            game.RequestOperation(EType.CreateExplosion, handler, callback, false);
            return handler;
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly NetGame m_game;

            /// <summary>
            /// The game is passed in, but OnStart here does not use it.
            /// </summary>
            public Handler(NetGame game) : base(new Request(), new Response())
            {
                m_game = game;
            }

            public override EOpRet OnStart()
            {
                // The response has no fields, so there is nothing to apply.
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
