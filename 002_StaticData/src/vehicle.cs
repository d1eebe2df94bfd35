/*
 * Row type for vehicle records; UpgradesInfo adds step deltas straight into speed, hardness,
 * attackspeed and damage.
 */
namespace StaticData
{
	public class vehicle
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<string> prefab;
		public Sql2Cs.Variant<int> gold_price;
		public Sql2Cs.Variant<int> money_price;
		public Sql2Cs.Variant<int> show_in_game;
		public Sql2Cs.Variant<int> speed;
		public Sql2Cs.Variant<int> hardness;
		public Sql2Cs.Variant<int> attackspeed;
		public Sql2Cs.Variant<int> damage;
		public Sql2Cs.Variant<int> level;
		public Sql2Cs.Variant<float> gold_mult;
		public Sql2Cs.Variant<string> vehicle_class;
		/// <summary>
		/// Selects a ladder in UpgradesInfo by matching vehicle_upgrades.name_id.
		/// </summary>
		public Sql2Cs.Variant<string> upgrade_table;
	}
}
