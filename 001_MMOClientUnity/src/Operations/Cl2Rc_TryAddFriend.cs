/*
 * Sends a friend request for the given id through Rc and returns the handler. The handler keeps
 * the Rc it was built with. Its OnStart leaves client state untouched and reports Success, so any
 * reaction to the reply has to come through the callback.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryAddFriend : MMO.Common.Operations.Cl2Rc_TryAddFriend
    {
        public static Handler SendRequest(Rc rc, int iId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_id = iId;
            rc.RequestOperation(EType.S2Cl_TryAddFriend, handler, callback, true);
            return handler;
        }

        #region Nested Handler

        public class Handler : ClBaseOperationHandler<Request, Response>
        {
            private readonly Reseption.Rc m_rc;

            public Handler(Rc rc) : base(new Request(), new Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
