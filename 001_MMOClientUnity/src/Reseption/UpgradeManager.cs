using UnityEngine;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// Asks at connect for the upgrade already running, and ends the active upgrade once its time
    /// is up.
    /// </summary>
    public class UpgradeManager
    {
        private readonly Rc m_rc;
        // The upgrade whose end has been requested, so it is asked for once.
        private ActiveUpgrade m_endRequested;

        public UpgradeManager(Rc rc)
        {
            m_rc = rc;
        }

        public void Init()
        {
            Operations.Cl2Rc_TryStartUpgrade.SendRequest(m_rc, EUpgradeType.Armor, 0, true);
        }

        public void Update()
        {
            ActiveUpgrade upgrade = m_rc.ActiveUpgrade;
            if (upgrade == null || upgrade == m_endRequested || Time.time - upgrade.ResponceTime < upgrade.TimeDiff)
                return;

            m_endRequested = upgrade;
            Operations.Cl2Rc_TryEndUpgrade.SendRequest(m_rc, upgrade.UpgradeType, upgrade.ItemId, false);
        }
    }
}
