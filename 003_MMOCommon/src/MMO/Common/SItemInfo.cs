namespace MMO.Common
{
    /// <summary>
    /// An item row's values as sent over the wire: the item id, its vehicle and the four upgrade
    /// levels.
    /// </summary>
    public class SItemInfo
    {
        public int m_id;
        public int m_vehicleId;
        public int m_upgradeArmor;
        public int m_upgradeGun;
        public int m_upgradeEngine;
        public int m_upgradeTower;
    }
}
