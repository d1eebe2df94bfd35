/*
 * One daily bonus row: its position, gift and count.
 */
using Sql2Cs;

namespace StaticData
{
	public class daily_bonus
	{
		public Variant<int> id;
		public Variant<int> position;
		public Variant<int> gift;
		public Variant<int> count;
	}
}
