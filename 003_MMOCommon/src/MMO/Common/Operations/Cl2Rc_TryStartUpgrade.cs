namespace MMO.Common.Operations
{
    /// <summary>
    /// Starts an upgrade of a vehicle part, or with m_checkStatusOnly asks about the running one.
    /// </summary>
    public class Cl2Rc_TryStartUpgrade : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryStartUpgrade; } }

        public class Request
        {
            public byte m_upgrateType;
            public int m_vehicleId;
            public bool m_checkStatusOnly;
        }

        public class Response
        {
            /// <summary>An EUpgradeResponseRetCode.</summary>
            public int m_iErrorCode;
            public int m_coins;
            public int m_money;
            public int m_itemId;
            public byte m_upgradeType;
            public int m_upgradeLevel;
            public int m_upgradeTimeSec;
        }
    }
}
