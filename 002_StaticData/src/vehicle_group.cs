/*
 * Row type with an id and low and high int level columns.
 */
namespace StaticData
{
	public class vehicle_group
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> low_level;
		public Sql2Cs.Variant<int> high_level;
	}
}
