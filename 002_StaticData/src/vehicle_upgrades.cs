/*
 * Row type for one upgrade step's stat deltas, prices and time.
 */
namespace StaticData
{
	public class vehicle_upgrades
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name_id;
		/// <summary>
		/// UpgradesInfo sorts each name_id group by this, so level 1 is the lowest step, not the
		/// lowest id.
		/// </summary>
		public Sql2Cs.Variant<int> step;
		public Sql2Cs.Variant<int> damage;
		public Sql2Cs.Variant<int> armor;
		public Sql2Cs.Variant<int> attack_speed;
		public Sql2Cs.Variant<int> velocity;
		public Sql2Cs.Variant<int> price_coins;
		public Sql2Cs.Variant<int> price_money;
		public Sql2Cs.Variant<int> required_time;
	}
}
