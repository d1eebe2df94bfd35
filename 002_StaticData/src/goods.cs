/*
 * Row type for the goods table; any column that is absent or null in JSON gets a parameterless
 * Variant.
 */
namespace StaticData
{
	public class goods
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> type;
		public Sql2Cs.Variant<int> count;
		public Sql2Cs.Variant<int> money_price;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<string> description;
		public Sql2Cs.Variant<string> in_app_id;
		public Sql2Cs.Variant<string> image_icon;
		public Sql2Cs.Variant<int> bullet_id;
	}
}
