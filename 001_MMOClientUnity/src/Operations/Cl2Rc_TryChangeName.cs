/*
 * Requests a name change through Rc and returns the handler. When the reply is handled, OnStart
 * copies the money balance from the response into Rc. It does not store the new name; it only
 * applies the reported money value.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryChangeName : MMO.Common.Operations.Cl2Rc_TryChangeName
    {
        public static Handler SendRequest(Rc rc, string name, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_name = name;
            rc.RequestOperation(EType.S2Cl_TryChangeName, handler, callback, true);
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
                // The balance is overwritten with the server's value on every reply, successful or
                // not, so the client mirrors the server's figure instead of adjusting its own.
                m_rc.Money = Response.m_money;

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
