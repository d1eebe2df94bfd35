/*
 * Row type with an id, a name and an int xp column.
 */
namespace StaticData
{
	public class levelup
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<int> xp;
	}
}
