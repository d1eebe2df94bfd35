namespace MMO.Common.Operations
{
    /// <summary>
    /// Ends the running upgrade, early for money when m_useMoney is set.
    /// </summary>
    public class Cl2Rc_TryEndUpgrade : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryEndUpgrade; } }

        public class Request
        {
            public byte m_upgrateType;
            public int m_itemId;
            public bool m_useMoney;
        }

        public class Response
        {
            /// <summary>An EUpgradeResponseRetCode.</summary>
            public int m_retCode;
            public int m_money;
        }
    }
}
