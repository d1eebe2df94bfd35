/*
 * Asks the game server to turn an item toward a world point. SendRequest splits the target into x,
 * y and z and sends it unreliably. The handler ignores the reply, because the turn comes back as
 * an ItemLookToPoint event for the item.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class LookToPoint : MMO.Common.Operations.LookToPoint
    {
        /// <summary>
        /// The server answers with an ItemLookToPoint event for the item.
        /// </summary>
        public static Handler SendRequest(NetGame game, Item item, Vector3 vTargetPos, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = item.Id;
            handler.Request.m_targetX = vTargetPos.x;
            handler.Request.m_targetY = vTargetPos.y;
            handler.Request.m_targetZ = vTargetPos.z;
            // Unreliable, so a lost request is dropped rather than resent; a later request takes
            // its place.
            game.RequestOperation(EType.LookToPoint, handler, callback, false);
            return handler;
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly NetGame m_game;

            /// <summary>
            /// The game is kept, but OnStart does not use it.
            /// </summary>
            public Handler(NetGame game) : base(new Request(), new Response())
            {
                m_game = game;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
