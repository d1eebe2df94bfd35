/*
 * Row type for the item table; Data.Init looks each column up by its exact field name, so renaming
 * a field changes which JSON key it reads.
 */
namespace StaticData
{
	public class item
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> storage_id;
		public Sql2Cs.Variant<int> vehicle_id;
		public Sql2Cs.Variant<string> order;
		public Sql2Cs.Variant<string> transaction;
		public Sql2Cs.Variant<string> inapp;
		public Sql2Cs.Variant<int> upgrade_armor;
		public Sql2Cs.Variant<int> upgrade_gun;
		public Sql2Cs.Variant<int> upgrade_engine;
		public Sql2Cs.Variant<int> upgrade_tower;
	}
}
