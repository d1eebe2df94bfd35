/*
 * Two-column row type with an int id and a string name.
 */
namespace StaticData
{
	public class server_type
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
	}
}
