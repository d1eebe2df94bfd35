namespace MMO.Common.Operations
{
    /// <summary>
    /// Buys a vehicle slot; the answer gives the slots and balances.
    /// </summary>
    public class Cl2Rc_TryToBuySlot : Operation
    {
        public override EType Type { get { return EType.S2Cl_TryToBuySlot; } }

        public class Request
        {
            public string m_type;
        }

        public class Response
        {
            public int[] m_slots;
            public int m_money;
            public int m_gold;
        }
    }
}
