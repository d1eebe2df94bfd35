/*
 * Turns the vehicle_upgrades rows into ordered upgrade ladders and applies them to vehicle
 * records. A lazily built cache groups the rows by name_id and sorts each group by step. Each
 * level lookup maps a 1-based level to an index in the ladder named by the vehicle's
 * upgrade_table, going through ClampLevel. The Apply methods add step deltas to a vehicle record
 * in place, and the Calc methods read price or time from a single step. The GetMax methods cache
 * stat caps from the first settings table they receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StaticData.Upgrades {
    public static class UpgradesInfo {
        /// <summary>
        /// Stays null until Upgrades is first read and is never rebuilt, so rows added to
        /// StaticDb.Instance.vehicle_upgrades afterwards are not seen.
        /// </summary>
        private static Dictionary<string, List<vehicle_upgrades>> m_upgrades = null;
        private static Dictionary<string, List<vehicle_upgrades>> Upgrades {
            get {
                if (m_upgrades != null)
                    return m_upgrades;

                m_upgrades = new Dictionary<string, List<vehicle_upgrades>>();
                foreach (var pair in StaticDb.Instance.vehicle_upgrades) {
                    var currUpgradeRecord = pair.Value;
                    if (!m_upgrades.ContainsKey(currUpgradeRecord.name_id.Value))
                        m_upgrades.Add(currUpgradeRecord.name_id.Value, new List<vehicle_upgrades>());
                    m_upgrades[currUpgradeRecord.name_id.Value].Add(currUpgradeRecord);
                }

                // Сортируем массивы апгрейдов.
                var upgradeTables = m_upgrades.Keys.ToList();
                foreach (var currTable in upgradeTables) {
                    // Example: rows named "t1" at steps 3, 1, 2 become one list ordered 1, 2, 3,
                    // so index 0 is the lowest step. OrderBy is stable, so rows that share a step
                    // keep their enumeration order.
                    m_upgrades[currTable] = m_upgrades[currTable].OrderBy(x => x.step.Value).ToList();
                }
                return m_upgrades;
            }
        }

        /// <summary>
        /// Применить апгрейд башни
        /// </summary>
        /// <param name="iLevel"> Уровень апгрейда </param>
        public static void ApplyUpgradeTower(vehicle record, int iLevel) {
            // Adds only this one step's delta, in place, so calling it twice for the same level
            // adds it twice. Level 0 or below gives index -1, and the list indexer throws
            // ArgumentOutOfRangeException. The bound comes from the vehicle stored under
            // record.id, so record.upgrade_table is expected to name that same ladder.
            iLevel = ClampLevel(iLevel, record.id.Value);

            var upgradeRecord = Upgrades[record.upgrade_table.Value][iLevel];
            record.attackspeed.Value = record.attackspeed.Value + upgradeRecord.attack_speed.Value;
        }

        /// <summary>
        /// Применить апгрейд пушки
        /// </summary>
        /// <param name="iLevel"> Уровень апгрейда </param>
        public static void ApplyUpgradeGun(vehicle record, int iLevel) {
            iLevel = ClampLevel(iLevel, record.id.Value);

            var upgradeRecord = Upgrades[record.upgrade_table.Value][iLevel];
            record.damage.Value = record.damage.Value + upgradeRecord.damage.Value;
        }

        /// <summary>
        /// Применить апгрейд брони
        /// </summary>
        /// <param name="iLevel"> Уровень апгрейда </param>
        public static void ApplyUpgradeArmor(vehicle record, int iLevel) {
            iLevel = ClampLevel(iLevel, record.id.Value);

            var upgradeRecord = Upgrades[record.upgrade_table.Value][iLevel];
            record.hardness.Value = record.hardness.Value + upgradeRecord.armor.Value;
        }

        /// <summary>
        /// Применить апгрейд двигателя
        /// </summary>
        /// <param name="iLevel"> Уровень апгрейда </param>
        public static void ApplyUpgradeEngine(vehicle record, int iLevel) {
            iLevel = ClampLevel(iLevel, record.id.Value);

            var upgradeRecord = Upgrades[record.upgrade_table.Value][iLevel];
            record.speed.Value = record.speed.Value + upgradeRecord.velocity.Value;
        }

        /// <summary>
        /// Walks from the clamped index down to 0 and adds every step's armor, so the result is
        /// cumulative. Example: with armor deltas 2, 3, 5, iLevel 2 gives index 1 and adds 3 + 2 =
        /// 5. iLevel 9 clamps to index 2 and adds 10, and iLevel 0 gives -1, which leaves the
        /// record unchanged.
        /// </summary>
        public static void ApplyAllUpgradesArmor(vehicle record, int iLevel) {
            var i = ClampLevel(iLevel, record.id.Value);
            while (i >= 0) {
                var upgradeRecord = Upgrades[record.upgrade_table.Value][i];
                record.hardness.Value = record.hardness.Value + upgradeRecord.armor.Value;
                --i;
            }
        }

        public static void ApplyAllUpgradesEngine(vehicle record, int iLevel) {
            var i = ClampLevel(iLevel, record.id.Value);
            while (i >= 0) {
                var upgradeRecord = Upgrades[record.upgrade_table.Value][i];
                record.speed.Value = record.speed.Value + upgradeRecord.velocity.Value;
                --i;
            }
        }

        public static void ApplyAllUpgradesTower(vehicle record, int iLevel) {
            var i = ClampLevel(iLevel, record.id.Value);
            while (i >= 0) {
                var upgradeRecord = Upgrades[record.upgrade_table.Value][i];
                record.attackspeed.Value = record.attackspeed.Value + upgradeRecord.attack_speed.Value;
                --i;
            }
        }

        public static void ApplyAllUpgradesGun(vehicle record, int iLevel) {
            var i = ClampLevel(iLevel, record.id.Value);
            while (i >= 0) {
                var upgradeRecord = Upgrades[record.upgrade_table.Value][i];
                record.damage.Value = record.damage.Value + upgradeRecord.damage.Value;
                --i;
            }
        }

        // Расчёт стоимости первого апгрейда.
        public static Hashtable CalcStartPrice(int iLevel, int iVehicleId) {
            iLevel = ClampLevel(iLevel, iVehicleId);

            Hashtable htPrice = new Hashtable();
            var vehicleRecord = StaticDb.Instance.vehicle[iVehicleId];

            var upgradeRecord = Upgrades[vehicleRecord.upgrade_table.Value][iLevel];
            // The larger of the two prices wins and a tie goes to money, giving a one-entry table.
            // Example: coins 0 and money 120 give {"money": 120}.
            htPrice.Add(upgradeRecord.price_coins.Value > upgradeRecord.price_money.Value ? "coins" : "money",
                        upgradeRecord.price_coins.Value > upgradeRecord.price_money.Value ? upgradeRecord.price_coins.Value : upgradeRecord.price_money.Value);
            return htPrice;
        }

        // Расчёт требуемого апгрейду времени.
        public static int CalcTimeSeconds(int iLevel, int iVehicleId) {
            // Because the level is clamped, asking for a level past the last step returns the last
            // step's time.
            iLevel = ClampLevel(iLevel, iVehicleId);

            var vehicleRecord = StaticDb.Instance.vehicle[iVehicleId];

            var upgradeRecord = Upgrades[vehicleRecord.upgrade_table.Value][iLevel];

            return upgradeRecord.required_time.Value;
        }

        // Расчёт стоимости завершения апгрейда.
        public static int CalcEndPrice(int timeLeftSeconds, int moneyPerTenMinutes) {
            TimeSpan timeToUpg = new TimeSpan(0, 0, timeLeftSeconds);
            // Anything under ten minutes, including zero or negative seconds, costs a flat 1.
            // Otherwise the price is minutes / 10 times the rate, truncated toward zero. Example:
            // 1500 s is 25 minutes, so at 4 per ten minutes the result is (int)(2.5 * 4) = 10.
            if (timeToUpg.TotalMinutes < 10d)
                return 1;
            return (int)((timeToUpg.TotalMinutes / 10d) * moneyPerTenMinutes);
        }

        // Проверяет, есть ли такой апгрейд для запрошенной техники.
        public static bool IsValid(int iLevel, int iVehicleId) {
            var vehicleRecord = StaticDb.Instance.vehicle[iVehicleId];

            // Compares iLevel with the step count directly, without the shift ClampLevel applies.
            // With 3 steps, 2 returns true and 3 returns false.
            return iLevel < Upgrades[vehicleRecord.upgrade_table.Value].Count;
        }

        // Выравнивание номера уровня.
        private static int ClampLevel(int iLevel, int iVehicleId) {
            // Turns a 1-based level into a 0-based index and caps it at the last step; there is no
            // lower bound. Example: with 5 steps, level 1 gives 0, level 8 gives 4 and level 0
            // gives -1. An empty ladder gives -1 for any positive level.
            var result = iLevel - 1;

            var vehicleRecord = StaticDb.Instance.vehicle[iVehicleId];
            // An upgrade_table value with no rows in vehicle_upgrades makes this lookup throw
            // KeyNotFoundException.
            var upgradesListSize = Upgrades[vehicleRecord.upgrade_table.Value].Count;

            if (result >= upgradesListSize)
                result = upgradesListSize - 1;

            return result;
        }

        public readonly static float s_velocityCoef = 0.14f;
        public readonly static float s_minVelocity = 7.0f;
        public readonly static float s_attackSpeedCoef = 15;
        public readonly static float s_minAttackSpeed = 500;
        public readonly static float s_damageCoef = 15f;

        /// <summary>
        /// The value is cached from the first non-null settings table, and later tables are
        /// ignored. Calls without settings return 0 until the cache is filled.
        /// </summary>
        private static int? m_max_velocity = null;
        public static int GetMaxVelocity(Hashtable settings = null) {
            if (settings != null) {
                if (!m_max_velocity.HasValue)
                    m_max_velocity = (int)settings["max_tank_velocity"];
                return m_max_velocity.Value;
            }
            else {
                if (m_max_velocity.HasValue)
                    return m_max_velocity.Value;
                return 0;
            }
        }
        private static int? m_max_health = null;
        public static int GetMaxHealth(Hashtable settings = null) {
            if (settings != null) {
                if (!m_max_health.HasValue)
                    m_max_health = (int)settings["max_tank_health"];
                return m_max_health.Value;
            }
            else {
                if (m_max_health.HasValue)
                    return m_max_health.Value;
                return 0;
            }
        }
        private static int? m_max_damage = null;
        public static int GetMaxDamage(Hashtable settings = null) {
            if (settings != null) {
                if (!m_max_damage.HasValue)
                    m_max_damage = (int)settings["max_tank_damage"];
                return m_max_damage.Value;
            }
            else {
                if (m_max_damage.HasValue)
                    return m_max_damage.Value;
                return 0;
            }
        }
        private static int? m_max_attack_speed = null;
        public static int GetMaxAttackSpeed(Hashtable settings = null) {
            if (settings != null) {
                if (!m_max_attack_speed.HasValue)
                    m_max_attack_speed = (int)settings["max_tank_attack_speed"];
                return m_max_attack_speed.Value;
            }
            else {
                if (m_max_attack_speed.HasValue)
                    return m_max_attack_speed.Value;
                return 0;
            }
        }
        public static float MaxAttackSpeedWithCoef {
            // Example: a cached maximum of 40 gives 40 * 15 = 600; before GetMaxAttackSpeed has
            // seen settings, this returns 0.
            get { return GetMaxAttackSpeed() * s_attackSpeedCoef; }
        }
    }
}
