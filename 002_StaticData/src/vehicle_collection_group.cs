/*
 * Row type whose fields Data.Init fills from same-named JSON properties, giving a parameterless
 * Variant when a property is missing or null.
 */
namespace StaticData
{
	public class vehicle_collection_group
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> root_group;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<int> representation_group_vehicle;
		public Sql2Cs.Variant<int> representation_vehicle1;
		public Sql2Cs.Variant<int> representation_vehicle2;
		public Sql2Cs.Variant<int> representation_vehicle3;
		public Sql2Cs.Variant<string> background;
		public Sql2Cs.Variant<string> collection_prefab;
	}
}
