/*
 * Asks the game server to place the local player with a vehicle. NetGame.SetConnected calls
 * SendRequest with its vehicle id. When the response arrives, the handler builds the local avatar
 * at the returned position and rotation, registers it with the game and has the listener spawn it.
 */
using System;
using UnityEngine;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class EnterToWorld : MMO.Common.Operations.EnterToWorld
    {
        public static Handler SendRequest(NetGame game, int iVehicleId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_vehicleId = iVehicleId;
            // Sent reliably, since without this answer the player never appears.
            game.RequestOperation(EType.EnterToWorld, handler, callback, true);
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

            /// <summary>
            /// Makes the local avatar where the server put it and spawns it with its vehicle's
            /// prefab.
            /// </summary>
            public override EOpRet OnStart()
            {
                Vector3 vPos = new Vector3(Response.m_positionX, Response.m_positionY, Response.m_positionZ);
                MyItem avatar = new MyItem(Response.m_itemId, EItemType.Avatar, m_game);
                avatar.Teleport(vPos, Response.m_rotation);
                // Avatar is set before AddItem, so the game's Avatar is already set when the
                // listener's OnItemAdded runs.
                m_game.Avatar = avatar;
                m_game.AddItem(avatar);
                // The prefab comes from the static vehicle table, keyed by the vehicle id in the
                // response, not the one requested.
                m_game.GameListener.OnSpawnLocalPlayer(m_game, avatar, StaticDb.Instance.vehicle[Response.m_vehicleId].prefab.Value, vPos);
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
