/*
 * A row type for bullet types: an integer id and a name, each wrapped in a Variant.
 */
using Sql2Cs;

namespace StaticData
{
	public class bullet_type
	{
		public Variant<int> id;
		public Variant<string> name;
	}
}
