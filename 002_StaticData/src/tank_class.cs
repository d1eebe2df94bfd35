/*
 * Single-column row type whose only field is the string class_id.
 */
namespace StaticData
{
	public class tank_class
	{
		public Sql2Cs.Variant<string> class_id;
	}
}
