/*
 * Fetches the week's event data from the reception. SendRequest sends an empty request reliably,
 * and when the response arrives the handler stores its names and xp values on Rc as a WeekXpEvent.
 */
using System;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_GetWeekEventData : MMO.Common.Operations.Cl2Rc_GetWeekEventData
    {
        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            // The Rc wrapper sends it under EType.S2Cl_GetWeekEventData, reliably.
            rc.RequestOperation(EType.S2Cl_GetWeekEventData, handler, callback, true);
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
            /// The week's table replaces the one kept before.
            /// </summary>
            public override EOpRet OnStart()
            {
                // The response arrays are stored on Rc as they are, not copied.
                m_rc.WeekXpEvent = new WeekXpEvent() { Names = Response.m_names, Xp = Response.m_xp };
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
