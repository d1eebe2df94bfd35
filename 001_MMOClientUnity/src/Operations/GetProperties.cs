/*
 * Requests an item's properties from the game server. SendRequest sends the item's id and its type
 * as a byte, unreliably. The handler does nothing with the reply, because the properties come back
 * as an ItemProperties event.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class GetProperties : MMO.Common.Operations.GetProperties
    {
        /// <summary>
        /// The server answers with an ItemProperties event for the item.
        /// </summary>
        public static Handler SendRequest(NetGame game, Item item, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = item.Id;
            // The type travels as a byte, the underlying value of EItemType.
            handler.Request.m_itemType = (byte)item.Type;
            // Unreliable, so a lost request is not resent and the caller must ask again.
            game.RequestOperation(EType.GetProperties, handler, callback, false);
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
