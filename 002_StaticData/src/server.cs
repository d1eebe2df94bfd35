/*
 * Row type whose port and max_connections columns must be JSON integers.
 */
namespace StaticData
{
	public class server
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> server_type_id;
		public Sql2Cs.Variant<string> ip;
		public Sql2Cs.Variant<int> port;
		public Sql2Cs.Variant<string> region;
		public Sql2Cs.Variant<int> max_connections;
	}
}
