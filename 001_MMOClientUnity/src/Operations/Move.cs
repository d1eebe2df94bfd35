/*
 * Sends an item's movement to the game server: the target position, the control input vector and a
 * move flag, each vector split into x, y and z. It goes unreliably, so lost requests are not
 * resent. The handler ignores the reply; the result arrives as an ItemMoved event.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Move : MMO.Common.Operations.Move
    {
        /// <summary>
        /// The server answers with an ItemMoved event for the item.
        /// </summary>
        public static Handler SendRequest(NetGame game, Item item, Vector3 vTargetPos, Vector3 vControls, bool bMove, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = item.Id;
            handler.Request.m_positionX = vTargetPos.x;
            handler.Request.m_positionY = vTargetPos.y;
            handler.Request.m_positionZ = vTargetPos.z;
            // The control vector travels separately from the target position, so the server gets
            // both where the item should go and the input behind it.
            handler.Request.m_controlsX = vControls.x;
            handler.Request.m_controlsY = vControls.y;
            handler.Request.m_controlsZ = vControls.z;
            // bMove is passed through as given; the request carries it with the position and
            // controls.
            handler.Request.m_move = bMove;
            game.RequestOperation(EType.Move, handler, callback, false);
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
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
