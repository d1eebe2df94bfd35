/*
 * The stock purchase operation: the request names a stock by id, and the response gives success
 * with money and xp.
 */
namespace MMO.Common.Operations
{
    /// <summary>
    /// Buys a stock.
    /// </summary>
    public class Cl2Rc_TryToBuyStock : Operation
    {
        /// <summary>
        /// Code S2Cl_TryToBuyStock, which is 28 in EType.
        /// </summary>
        public override EType Type { get { return EType.S2Cl_TryToBuyStock; } }

        public class Request
        {
            public int m_stockId;
        }

        public class Response
        {
            public bool m_success;
            public int m_money;
            public int m_xp;
        }
    }
}
