/*
 * Buys a stock by id. OnStart applies the money and xp values from the reply only when the server
 * reports success, and leaves them untouched otherwise.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryToBuyStock : MMO.Common.Operations.Cl2Rc_TryToBuyStock
    {
        public static Handler SendRequest(Rc rc, int stockId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_stockId = stockId;
            rc.RequestOperation(EType.S2Cl_TryToBuyStock, handler, callback, true);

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
                // Both values are overwritten, not added to, so the server's totals replace what
                // the client held. A failed purchase still returns Success, with the result only
                // in Response.m_success.
                if (Response.m_success)
                {
                    m_rc.Money = Response.m_money;
                    m_rc.Xp    = Response.m_xp;
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
