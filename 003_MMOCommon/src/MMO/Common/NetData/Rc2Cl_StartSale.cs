namespace MMO.Common.NetData
{
    /// <summary>
    /// A vehicle sale has started.
    /// </summary>
    public class Rc2Cl_StartSale
    {
        public string m_saleToken;
        public int m_vehicleId;
    }
}
