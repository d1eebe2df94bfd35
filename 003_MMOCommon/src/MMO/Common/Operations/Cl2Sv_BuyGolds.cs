namespace MMO.Common.Operations
{
    /// <summary>
    /// Buys golds, either for money or with a store order and transaction.
    /// </summary>
    public class Cl2Sv_BuyGolds : Operation
    {
        public override EType Type { get { return EType.S2Cl_Buy; } }

        public class Request
        {
            public string m_strOrder;
            public string m_strTransaction;
            public string m_strToken;
            public int m_iGolds;
        }

        public class Response
        {
            public bool m_bSuccess;
            public int m_iGolds;
            public int m_iMoney;
        }
    }
}
