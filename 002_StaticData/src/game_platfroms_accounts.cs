/*
 * Row type with three string columns, each filled from the same-named JSON property.
 */
namespace StaticData
{
	public class game_platfroms_accounts
	{
		public Sql2Cs.Variant<string> platform;
		public Sql2Cs.Variant<string> platform_id;
		public Sql2Cs.Variant<string> account_guid;
	}
}
