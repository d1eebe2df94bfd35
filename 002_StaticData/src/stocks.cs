/*
 * Row type pairing a vehicle id and an item id with int price columns.
 */
namespace StaticData
{
	public class stocks
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> vehicle_id;
		public Sql2Cs.Variant<int> item_id;
		public Sql2Cs.Variant<int> money_price;
		public Sql2Cs.Variant<int> fake_benefit;
		public Sql2Cs.Variant<string> description;
	}
}
