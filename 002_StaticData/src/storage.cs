/*
 * Row type whose only column is an int id.
 */
namespace StaticData
{
	public class storage
	{
		public Sql2Cs.Variant<int> id;
	}
}
