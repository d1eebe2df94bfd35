/*
 * Asks the server to put a vehicle into a numbered slot. On a successful reply, OnStart passes the
 * server's slot list to Rc.ChangeSlot. On failure the local slots stay as they were, and the
 * method still returns Success.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryToChangeSlot : MMO.Common.Operations.Cl2Rc_TryToChangeSlot
    {
        public static Handler SendRequest(Rc rc, int iVehicleId, int iSlotNumber, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            // The request carries both the vehicle id and the target slot number, while the reply
            // hands back slots as a whole rather than just this change.
            handler.Request.m_vehicleId = iVehicleId;
            handler.Request.m_slotNumber = iSlotNumber;
            rc.RequestOperation(EType.S2Cl_TryToChangeSlot, handler, callback, true);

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
                    m_rc.ChangeSlot(Response.m_slots);

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
