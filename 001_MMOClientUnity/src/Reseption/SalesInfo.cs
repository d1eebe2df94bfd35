namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// The sale running now: its token, sent back with a purchase, and the vehicle on sale.
    /// </summary>
    public class SalesInfo
    {
        public string token;
        public int vehicleId;
    }
}
