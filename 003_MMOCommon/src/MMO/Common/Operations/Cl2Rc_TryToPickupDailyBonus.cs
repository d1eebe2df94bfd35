/*
 * The daily gift pickup operation: the request is empty, and the response gives the result, the
 * next gift, the minutes left until pickup, and the gift's type and count.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Picks up today's daily gift.
    /// </summary>
    public class Cl2Rc_TryToPickupDailyBonus : Operation
    {
        /// <summary>
        /// The class is named for a bonus, but its code is S2Cl_TryToPickupDailyGift, which is 20.
        /// </summary>
        public override EType Type { get { return EType.S2Cl_TryToPickupDailyGift; } }

        public class Request
        {
        }

        public class Response
        {
            public EPickupDailyResult m_result;
            public int m_nextGift;
            public int m_minutesLeftToPickupGift;
            public string m_giftType;
            public int m_giftCount;
        }
    }
}
