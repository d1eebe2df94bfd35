/*
 * Reports a purchase to the server with its order id, signature and a token hashed from Rc's token
 * and the count. On a successful reply, OnStart replaces the gold and money balances with the
 * server's values.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Common.Utils;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Sv_BuyGolds : MMO.Common.Operations.Cl2Sv_BuyGolds
    {
        public static Handler SendRequest(Rc rc, string orderId, string signature, int iCount, bool bBuyGolds, Action<IOperationHandler, EOpRet> callback = null)
        {
            // The count is appended as decimal text, so with a count of 100 the hashed string is
            // rc.Token followed by "100".
            var token = MMO.Common.Utils.String.Hash(rc.Token + iCount.ToString());

            Handler handler = new Handler(rc);
            handler.Request.m_strOrder       = orderId;
            handler.Request.m_strTransaction = signature;
            handler.Request.m_strToken       = token;

            // When bBuyGolds is false the golds field is never set, yet the count still goes into
            // the token.
            if (bBuyGolds)
                handler.Request.m_iGolds = iCount;

            rc.RequestOperation(EType.S2Cl_Buy, handler, callback, true);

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
                if (Response.m_bSuccess)
                {
                    m_rc.Golds = Response.m_iGolds;
                    m_rc.Money = Response.m_iMoney;
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
