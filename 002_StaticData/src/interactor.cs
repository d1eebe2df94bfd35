/*
 * Row type with a float max_time column, followed by an enum whose members after APPLY_DAMAGE take
 * 2 through 6 implicitly, so inserting a member renumbers the rest.
 */
namespace StaticData
{
	public class interactor
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<float> max_time;
	}
}
namespace MMO.DbProxy.StaticData
{
	public enum EInteractorTypes
	{
		APPLY_DAMAGE = 1,
		SHIELD,
		SPEED,
		ADD_HP,
		REVIVE_OBJ,
		DAMAGE_MULT,
	}
}
