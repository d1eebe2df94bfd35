/*
 * Claims the daily gift and syncs the gift schedule from the reply. OnStart updates the next
 * pickup time on every reply and the last-picked index whenever the next gift is above zero. It
 * adds the gift amount to a balance only when the claim succeeded.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Simulation;
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_TryToPickupDailyBonus : MMO.Common.Operations.Cl2Rc_TryToPickupDailyBonus
    {
        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            rc.RequestOperation(EType.S2Cl_TryToPickupDailyGift, handler, callback, true);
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
                // The last picked gift is taken as one before the next: a next gift of 3 stores 2,
                // while 0 leaves LastPickedGift as it was.
                if (Response.m_nextGift > 0)
                    m_rc.LastPickedGift = Response.m_nextGift - 1;

                // This is set whatever the result; 90 minutes left gives the current UTC time plus
                // an hour and a half.
                m_rc.AvaliablePickupGiftTime = System.DateTime.UtcNow.AddMinutes(Response.m_minutesLeftToPickupGift);

                if (Response.m_result == EPickupDailyResult.Success)
                {
                    // Gifts are added, not assigned: "coins" goes to Golds, "money" to Money, and
                    // any other type changes neither.
                    switch (Response.m_giftType)
                    {
                        case "coins":   m_rc.Golds  += Response.m_giftCount;    break;
                        case "money":   m_rc.Money  += Response.m_giftCount;    break;
                    }
                }

                return EOpRet.Success;
            }
        }

        #endregion
    }
}
