/*
 * Buys a shop good by id. On a successful reply, OnStart applies the new money and coin balances.
 * When the good's static type is "account", it also extends the VIP expiry by the good's count in
 * days.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryToBuyGood : MMO.Common.Operations.Cl2Rc_TryToBuyGood
    {
        public static Handler SendRequest(Rc rc, int goodId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_goodId = goodId;
            rc.RequestOperation(EType.S2Cl_TryToBuyGood, handler, callback, true);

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
                if (Response.m_success)
                {
                    m_rc.Money = Response.m_money;
                    m_rc.Golds = Response.m_coins;

                    var good = StaticDb.Instance.goods[Request.m_goodId];
                    if (good.type.Value == "account")
                    {
                        // Days are added to the current expiry while it is still in the future,
                        // otherwise to the present time. With 2 days left and a count of 30, the
                        // expiry lands 32 days from now; a lapsed VIP gets 30 days from now.
                        m_rc.VipExpires = m_rc.VipExpires > DateTime.UtcNow ? m_rc.VipExpires.AddDays(good.count.Value) : DateTime.UtcNow.AddDays(good.count.Value);
                    }
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
