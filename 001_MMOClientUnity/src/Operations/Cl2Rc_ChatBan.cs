/*
 * Client side of the chat-ban operation: SendRequest fills a request with the channel, author
 * name, message, hours and account id, and sends it reliably to the reception. The handler's
 * OnStart does nothing with the response and returns Success.
 */
using System;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_ChatBan : MMO.Common.Operations.Cl2Rc_ChatBan
    {
        /// <summary>
        /// Asks to ban the author of a message in a channel for some hours.
        /// </summary>
        public static Handler SendRequest(Rc rc, int iChannel, string strName, string strMessage, int iHours, int iAccId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_channel = iChannel;
            handler.Request.m_name = strName;
            handler.Request.m_message = strMessage;
            handler.Request.m_hours = iHours;
            handler.Request.m_accId = iAccId;
            // Sent under EType.S2Cl_ChatBan, the reception code for this operation; true asks
            // Photon to deliver it reliably.
            rc.RequestOperation(EType.S2Cl_ChatBan, handler, callback, true);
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
                // The response is not read; Success is the only result.
                return EOpRet.Success;
            }
        }

        #endregion
    }
}
