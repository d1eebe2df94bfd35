/*
 * Sends an AI state change for one item through the NetGame connection, unlike the Rc operations
 * beside it. It sends the type as a byte, the raw state byte, and an optional aim string that
 * defaults to empty. OnStart changes nothing on reply.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Sv_ChangeAiState : MMO.Common.Operations.Cl2Sv_ChangeAiState
    {
        public static Handler SendRequest(NetGame game, string id, EChangeAiStateType type, byte state, string aim = "", Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(game);
            handler.Request.m_itemId = id;
            handler.Request.m_type   = (byte)type;
            handler.Request.m_state  = state;
            handler.Request.m_aim    = aim;

            // The last argument is false here, while each Rc request among these operations passes
            // true.
            game.RequestOperation(EType.S2Cl_ChangeAiState, handler, callback, false);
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
