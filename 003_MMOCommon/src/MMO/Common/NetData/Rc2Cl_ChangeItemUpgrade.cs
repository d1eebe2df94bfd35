namespace MMO.Common.NetData
{
    /// <summary>
    /// A vehicle's upgrade levels changed.
    /// </summary>
    public class Rc2Cl_ChangeItemUpgrade
    {
        public int m_vehicleId;
        public int m_upgradeArmor;
        public int m_upgradeEngine;
        public int m_upgradeGun;
        public int m_upgradeTower;
    }
}
