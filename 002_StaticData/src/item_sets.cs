/*
 * Row type with a set type id and four int slot columns.
 */
namespace StaticData
{
	public class item_sets
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> set_type_id;
		public Sql2Cs.Variant<int> slot1;
		public Sql2Cs.Variant<int> slot2;
		public Sql2Cs.Variant<int> slot3;
		public Sql2Cs.Variant<int> slot4;
	}
}
