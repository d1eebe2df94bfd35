/*
 * Asks the server to start a rewarded ad and returns the handler that tracks the request.
 * SendRequest fills in a fixed option string and a fresh token, then passes the request and
 * optional callback to Rc.RequestOperation. OnStart changes no client state.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_StartRevardedAds : MMO.Common.Operations.Cl2Rc_StartRevardedAds
    {
        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_options = "u";
            // A new GUID on every call gives each request its own token, even when two are sent
            // back to back.
            handler.Request.m_token = System.Guid.NewGuid().ToString();
            rc.RequestOperation(EType.S2Cl_StartRevardedAds, handler, callback, true);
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
