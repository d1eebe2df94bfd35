/*
 * Single-column row type whose only field is the string type.
 */
namespace StaticData
{
	public class variable_type
	{
		public Sql2Cs.Variant<string> type;
	}
}
