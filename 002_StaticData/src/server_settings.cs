/*
 * Row type whose value_date column needs an ISO 8601 string in JSON for JsonSerializer to parse
 * it.
 */
namespace StaticData
{
	public class server_settings
	{
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<string> type;
		public Sql2Cs.Variant<int> value_bool;
		public Sql2Cs.Variant<int> value_int;
		public Sql2Cs.Variant<string> value_string;
		public Sql2Cs.Variant<System.DateTime> value_date;
	}
}
