using UnityEngine;
using StaticData;
using MMO.Client.Unity.Items;

namespace MMO.Client.Unity.Weapon
{
    /// <summary>
    /// One weapon of an item, with the cooldown of its weapon row between attacks.
    /// </summary>
    public class BaseWeapon
    {
        private readonly weapon m_record;
        private readonly Item m_owner;
        private float m_fLastAttackTime = float.MinValue;

        public weapon DbRecord { get { return m_record; } }

        public BaseWeapon(int iWeaponId, Item owner)
        {
            m_record = StaticDb.Instance.weapon[iWeaponId];
            m_owner = owner;
        }

        /// <summary>
        /// Sends the attack and returns true, or false while the cooldown has not passed.
        /// </summary>
        public bool TryAttack(Vector3 vSpawnPos, Vector3 vDir)
        {
            if (Time.time - m_fLastAttackTime < m_record.cooldown.Value)
                return false;

            m_fLastAttackTime = Time.time;
            Operations.TryAttack.SendRequest(m_owner.Game, m_owner, m_record.id.Value, vSpawnPos, vDir, null);
            return true;
        }
    }
}
