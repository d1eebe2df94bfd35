namespace StaticData
{
	/// <summary>
	/// Row type with an account id, a name and an int xp column.
	/// </summary>
	public class week_xp_event
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<int> account_id;
		public Sql2Cs.Variant<string> name;
		public Sql2Cs.Variant<int> xp;
	}
}
