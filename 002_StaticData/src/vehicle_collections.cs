/*
 * Row type with four vehicle id columns and four int bonus columns; a JSON number with a fraction
 * in any int column makes deserialization throw.
 */
namespace StaticData
{
	public class vehicle_collections
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> collection_group;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<string> type;
		public Sql2Cs.Variant<int> vehicle_id1;
		public Sql2Cs.Variant<int> vehicle_id2;
		public Sql2Cs.Variant<int> vehicle_id3;
		public Sql2Cs.Variant<int> vehicle_id4;
		public Sql2Cs.Variant<int> bonus_armor;
		public Sql2Cs.Variant<int> bonus_damage;
		public Sql2Cs.Variant<int> bonus_attack_speed;
		public Sql2Cs.Variant<int> bonus_velocity;
		public Sql2Cs.Variant<string> slots;
	}
}
