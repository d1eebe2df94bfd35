/*
 * Checks the static tables loaded from the test data: tables keyed by id, null columns, fresh
 * vehicle records, upgrade steps with their clamp, start and end prices, cached maximums and the
 * bonus lists built from weapon rows. UpgradesInfo keeps its maximums in static state, so the
 * first settings passed in stay for the whole test process.
 */
using System;
using System.Collections;
using System.Linq;
using StaticData;
using StaticData.Bonuses;
using StaticData.Upgrades;
using Xunit;

namespace Tests
{
    public class StaticDataTests
    {
        /// <summary>
        /// Uses the "light" upgrade table, which every upgrade assertion below reads.
        /// </summary>
        static vehicle LightVehicle()
        {
            vehicle record = StaticDb.InstantiateVehicleRecord;
            record.id.Value = 1;
            record.upgrade_table.Value = "light";
            return record;
        }

        [Fact]
        public void TablesLoadOnFirstUseAndAreKeyedById()
        {
            Assert.Equal("tank_hunter", StaticDb.Instance.vehicle[2].prefab.Value);
            Assert.Equal(250, StaticDb.Instance.levelup[3].xp.Value);
            Assert.Equal(5, StaticDb.Instance.weapon[5].bullet_id.Value);
            Assert.True(StaticDb.Instance.weapon[5].is_alt.Value);
        }

        [Fact]
        public void MissingColumnIsNull()
        {
            // Weapon 2 has no bullet_id value: IsNull is true and Value reads 0.
            Assert.True(StaticDb.Instance.weapon[2].bullet_id.IsNull);
            Assert.False(StaticDb.Instance.weapon[1].bullet_id.IsNull);
            Assert.Equal(0, StaticDb.Instance.weapon[2].bullet_id.Value);
        }

        [Fact]
        public void VehicleRecordIsFreshOnEachRead()
        {
            // Each read gives a new record with default values (level 1, damage 0, null name), so
            // the change to first does not reach second.
            vehicle first = StaticDb.InstantiateVehicleRecord;
            first.damage.Value = 99;
            vehicle second = StaticDb.InstantiateVehicleRecord;

            Assert.NotSame(first, second);
            Assert.Equal(0, second.damage.Value);
            Assert.Equal(1, second.level.Value);
            Assert.True(second.name.IsNull);
        }

        [Fact]
        public void UpgradesAddTheirStepsToTheRecord()
        {
            vehicle record = LightVehicle();
            // Level 2 reads the row with step 2, although it is loaded first.
            UpgradesInfo.ApplyUpgradeArmor(record, 2);
            // The ApplyAll variants add the step of every level up to the one given: gun level 3
            // gives damage 2 + 3 + 5, and tower level 2 gives attack speed 20 + 40.
            UpgradesInfo.ApplyAllUpgradesGun(record, 3);
            UpgradesInfo.ApplyUpgradeEngine(record, 1);
            UpgradesInfo.ApplyAllUpgradesTower(record, 2);

            Assert.Equal(20, record.hardness.Value);
            Assert.Equal(2 + 3 + 5, record.damage.Value);
            Assert.Equal(1, record.speed.Value);
            Assert.Equal(20 + 40, record.attackspeed.Value);
        }

        [Fact]
        public void UpgradeLevelIsClampedAtTheTopOnly()
        {
            vehicle record = LightVehicle();
            // Level 9 is clamped to the table's top, giving speed 3; all-upgrades at level 0 adds
            // nothing, while a single upgrade at level 0 throws.
            UpgradesInfo.ApplyUpgradeEngine(record, 9);
            UpgradesInfo.ApplyAllUpgradesArmor(record, 0);

            Assert.Equal(3, record.speed.Value);
            Assert.Equal(0, record.hardness.Value);
            Assert.Throws<ArgumentOutOfRangeException>(() => UpgradesInfo.ApplyUpgradeGun(record, 0));
        }

        [Fact]
        public void PricesAndTimesComeFromTheVehiclesTable()
        {
            // The result is keyed by currency: for 1 the price is 300 under "coins", and for 5 it
            // is 15 under "money".
            Hashtable coins = UpgradesInfo.CalcStartPrice(1, 1);
            Hashtable money = UpgradesInfo.CalcStartPrice(5, 1);

            Assert.Equal(300, coins["coins"]);
            Assert.Equal(15, money["money"]);
            Assert.Equal(600, UpgradesInfo.CalcTimeSeconds(2, 1));
            // Ending early costs 6 for 900 seconds left and 1 for 599, that is, under ten minutes.
            Assert.Equal(6, UpgradesInfo.CalcEndPrice(900, 4));
            // IsValid compares the level as given, so the top level of a three-step table fails.
            Assert.True(UpgradesInfo.IsValid(2, 1));
            Assert.False(UpgradesInfo.IsValid(3, 1));
        }

        [Fact]
        public void EndPriceIsOneUnderTenMinutes()
        {
            Assert.Equal(1, UpgradesInfo.CalcEndPrice(599, 4));
        }

        [Fact]
        public void MaximumsAreCachedFromTheFirstSettings()
        {
            // Before any settings are passed, every maximum reads 0.
            Assert.Equal(0, UpgradesInfo.GetMaxVelocity());
            Assert.Equal(0f, UpgradesInfo.MaxAttackSpeedWithCoef);

            Hashtable settings = new Hashtable() { { "max_tank_velocity", 20 }, { "max_tank_health", 900 }, { "max_tank_damage", 70 }, { "max_tank_attack_speed", 40 } };
            Hashtable later = new Hashtable() { { "max_tank_velocity", 1 }, { "max_tank_health", 1 }, { "max_tank_damage", 1 }, { "max_tank_attack_speed", 1 } };

            Assert.Equal(20, UpgradesInfo.GetMaxVelocity(settings));
            Assert.Equal(900, UpgradesInfo.GetMaxHealth(settings));
            Assert.Equal(70, UpgradesInfo.GetMaxDamage(settings));
            Assert.Equal(40, UpgradesInfo.GetMaxAttackSpeed(settings));
            // Later settings are ignored, and the attack-speed maximum with its coefficient is
            // 600, fifteen times 40.
            Assert.Equal(20, UpgradesInfo.GetMaxVelocity(later));
            Assert.Equal(900, UpgradesInfo.GetMaxHealth());
            Assert.Equal(600f, UpgradesInfo.MaxAttackSpeedWithCoef);
        }

        [Fact]
        public void BonusListsAreBuiltFromWeaponRows()
        {
            // Bonuses come from these weapon rows, none of them used automatically; weapon 13
            // forms the single fixed bonus, which is.
            Assert.Equal(new[] { 2, 3, 4, 6, 7, 8, 9, 11, 12 }, BonusDb.m_bonuses.Select(b => b.m_recordWeapon.id.Value));
            Assert.DoesNotContain(BonusDb.m_bonuses, b => b.m_bAutoUse);
            Bonus fixedBonus = Assert.Single(BonusDb.m_fixedBonuses);
            Assert.Equal(13, fixedBonus.m_recordWeapon.id.Value);
            Assert.True(fixedBonus.m_bAutoUse);
        }
    }
}
