namespace StaticData
{
	/// <summary>
	/// Two-column row type: an int id and a string name.
	/// </summary>
	public class weapon_type
	{
		public Sql2Cs.Variant<int> id;
		public Sql2Cs.Variant<string> name;
	}
}
