/*
 * Builds two shared static lists of Bonus entries, each wrapping a record looked up by key in
 * StaticDb.Instance.weapon; other code reads the lists directly once the type has initialized.
 */
using System.Collections.Generic;

namespace StaticData.Bonuses {
	public class Bonus {
        public weapon m_recordWeapon;
        public bool m_bAutoUse = false;
	}
    public class BonusDb {
        // Расходники.
        public static List<Bonus> m_bonuses;
        // Фиксированные (активируются сразу после выбора).
        public static List<Bonus> m_fixedBonuses;


        /// <summary>
        /// Runs once, on first access to BonusDb, and reads StaticDb.Instance.weapon at that
        /// moment. It adds nine entries with m_bAutoUse left false and one fixed entry with it set
        /// true.
        /// </summary>
        static BonusDb() {
            m_bonuses = new List<Bonus>();
            m_fixedBonuses = new List<Bonus>();
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[2] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[3] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[4] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[6] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[7] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[8] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[9] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[11] });
            m_bonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[12] });
            m_fixedBonuses.Add(new Bonus() { m_recordWeapon = StaticDb.Instance.weapon[13], m_bAutoUse = true });
        }
    }
}
