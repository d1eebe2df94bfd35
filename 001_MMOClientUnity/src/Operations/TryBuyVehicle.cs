using System;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class TryBuyVehicle : MMO.Common.Operations.TryBuyVehicle
    {
        /// <summary>
        /// A store purchase carries its order id and signature; a purchase with the game's own
        /// currency leaves them empty.
        /// </summary>
        public static Handler SendRequest(Rc rc, int iVehicleId, string orderId, string signature, string strSaleToken, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_vehicleId = iVehicleId;
            handler.Request.m_orderId = orderId;
            handler.Request.m_signature = signature;
            handler.Request.m_saleToken = strSaleToken;
            rc.RequestOperation(EType.TryBuyVehicle, handler, callback, true);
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

            /// <summary>
            /// On success the balances follow the server and the bought item is added.
            /// </summary>
            public override EOpRet OnStart()
            {
                if (Response.m_success)
                {
                    m_rc.Golds = Response.m_golds;
                    m_rc.Money = Response.m_money;

                    StaticData.item item = Login.ToItem(Response.m_item);
                    m_rc.AddItem(item);
                    if (m_rc.OnItemHasBeenBought != null)
                        m_rc.OnItemHasBeenBought(item);
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
