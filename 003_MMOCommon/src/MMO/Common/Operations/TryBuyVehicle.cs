namespace MMO.Common.Operations
{
    /// <summary>
    /// Buys a vehicle, with a store order and signature or with the game's own currencies.
    /// </summary>
    public class TryBuyVehicle : Operation
    {
        public override EType Type { get { return EType.TryBuyVehicle; } }

        public class Request
        {
            public int m_vehicleId;
            public string m_orderId;
            public string m_signature;
            public string m_saleToken;
        }

        public class Response
        {
            public bool m_success;
            public SItemInfo m_item;
            public int m_golds;
            public int m_money;
        }
    }
}
