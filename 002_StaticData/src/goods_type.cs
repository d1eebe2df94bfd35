/*
 * Single-column row type whose only field is the string type_id.
 */
namespace StaticData
{
	public class goods_type
	{
		public Sql2Cs.Variant<string> type_id;
	}
}
