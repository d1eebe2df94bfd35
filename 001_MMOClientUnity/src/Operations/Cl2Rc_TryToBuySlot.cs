/*
 * Buys a vehicle slot identified by a type string. On reply, OnStart replaces Rc's slot list and
 * both balances with the server's values.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryToBuySlot : MMO.Common.Operations.Cl2Rc_TryToBuySlot
    {
        public static Handler SendRequest(Rc rc, string strType, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_type = strType;
            rc.RequestOperation(EType.S2Cl_TryToBuySlot, handler, callback, true);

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
                // These values are applied on every reply, successful or not, so the client always
                // takes the server's slot list. Copying into a new List keeps Rc from sharing the
                // response's collection.
                m_rc.VehicleSlots = new List<int>(Response.m_slots);
                m_rc.Money = Response.m_money;
                m_rc.Golds = Response.m_gold;

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
