/*
 * Row type for the gift table; each field maps to the JSON property of its name.
 */
namespace StaticData
{
	public class gift
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> gift_type;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<string> description;
		public Sql2Cs.Variant<int> external_gift;
	}
}
