/*
 * Row type with an id, a key and three further string columns.
 */
namespace StaticData
{
	public class text
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> key;
		public Sql2Cs.Variant<string> ru;
		public Sql2Cs.Variant<string> en;
		public Sql2Cs.Variant<string> pl;
	}
}
