namespace MMO.Common.Operations
{
    /// <summary>
    /// Buys a good from the goods table.
    /// </summary>
    public class Cl2Rc_TryToBuyGood : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryToBuyGood; } }

        public class Request
        {
            public int m_goodId;
        }

        public class Response
        {
            public bool m_success;
            public int m_money;
            public int m_coins;
        }
    }
}
