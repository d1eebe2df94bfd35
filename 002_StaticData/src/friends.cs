/*
 * Row type for the friends table, with three int columns read from JSON.
 */
namespace StaticData
{
	public class friends
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> first;
		public Sql2Cs.Variant<int> second;
	}
}
