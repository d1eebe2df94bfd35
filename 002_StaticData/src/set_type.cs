/*
 * Two-column row type holding an int id and a string name.
 */
namespace StaticData
{
	public class set_type
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
	}
}
