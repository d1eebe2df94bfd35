/*
 * Row type for the weapon records that BonusDb wraps; is_alt must be JSON true or false, because
 * System.Text.Json will not read 0 or 1 as a bool.
 */
namespace StaticData
{
	public class weapon
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<float> cooldown;
		public Sql2Cs.Variant<int> bullets_per_attack;
		public Sql2Cs.Variant<int> bullets_count;
		public Sql2Cs.Variant<int> bullet_id;
		public Sql2Cs.Variant<int> weapon_type_id;
		public Sql2Cs.Variant<float> scatter;
		public Sql2Cs.Variant<bool> is_alt;
	}
}
