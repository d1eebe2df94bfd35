/*
 * Holds one in-memory collection per table and fills them all from a single JSON file. Init finds
 * the tables by reflection over the public fields and reads the JSON property with each field's
 * name. It builds every row with Activator, wraps each column in a Sql2Cs.Variant, and stores the
 * row under its id. Adding a table therefore means adding a field whose name matches the property
 * and a row class with one Variant field per column. Init adds to the existing collections, so a
 * second call on the same instance throws at the first repeated id.
 */
namespace StaticData
{
	public class Data
	{
		public System.Collections.Generic.Dictionary<long, StaticData.account> account
			= new System.Collections.Generic.Dictionary<long, StaticData.account>();
		public System.Collections.Generic.Dictionary<long, StaticData.bans> bans
			= new System.Collections.Generic.Dictionary<long, StaticData.bans>();
		public System.Collections.Generic.Dictionary<long, StaticData.bullet> bullet
			= new System.Collections.Generic.Dictionary<long, StaticData.bullet>();
		public System.Collections.Generic.Dictionary<long, StaticData.bullet_type> bullet_type
			= new System.Collections.Generic.Dictionary<long, StaticData.bullet_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.daily_bonus> daily_bonus
			= new System.Collections.Generic.Dictionary<long, StaticData.daily_bonus>();
		public System.Collections.Generic.Dictionary<long, StaticData.friends> friends
			= new System.Collections.Generic.Dictionary<long, StaticData.friends>();
		public System.Collections.Generic.Dictionary<long, StaticData.game_platfroms_accounts> game_platfroms_accounts
			= new System.Collections.Generic.Dictionary<long, StaticData.game_platfroms_accounts>();
		public System.Collections.Generic.Dictionary<long, StaticData.gift> gift
			= new System.Collections.Generic.Dictionary<long, StaticData.gift>();
		public System.Collections.Generic.Dictionary<long, StaticData.goods> goods
			= new System.Collections.Generic.Dictionary<long, StaticData.goods>();
		public System.Collections.Generic.Dictionary<long, StaticData.goods_type> goods_type
			= new System.Collections.Generic.Dictionary<long, StaticData.goods_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.interactor> interactor
			= new System.Collections.Generic.Dictionary<long, StaticData.interactor>();
		public System.Collections.Generic.Dictionary<long, StaticData.item> item
			= new System.Collections.Generic.Dictionary<long, StaticData.item>();
		public System.Collections.Generic.Dictionary<long, StaticData.item_sets> item_sets
			= new System.Collections.Generic.Dictionary<long, StaticData.item_sets>();
		public System.Collections.Generic.Dictionary<long, StaticData.levelup> levelup
			= new System.Collections.Generic.Dictionary<long, StaticData.levelup>();
		public System.Collections.Generic.Dictionary<long, StaticData.server> server
			= new System.Collections.Generic.Dictionary<long, StaticData.server>();
		public System.Collections.Generic.Dictionary<long, StaticData.server_settings> server_settings
			= new System.Collections.Generic.Dictionary<long, StaticData.server_settings>();
		public System.Collections.Generic.Dictionary<long, StaticData.server_type> server_type
			= new System.Collections.Generic.Dictionary<long, StaticData.server_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.set_type> set_type
			= new System.Collections.Generic.Dictionary<long, StaticData.set_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.stocks> stocks
			= new System.Collections.Generic.Dictionary<long, StaticData.stocks>();
		public System.Collections.Generic.Dictionary<long, StaticData.storage> storage
			= new System.Collections.Generic.Dictionary<long, StaticData.storage>();
		public System.Collections.Generic.Dictionary<long, StaticData.tank_class> tank_class
			= new System.Collections.Generic.Dictionary<long, StaticData.tank_class>();
		public System.Collections.Generic.Dictionary<long, StaticData.text> text
			= new System.Collections.Generic.Dictionary<long, StaticData.text>();
		public System.Collections.Generic.List<string> botNames
			= new System.Collections.Generic.List<string>();
		public System.Collections.Generic.Dictionary<long, StaticData.variable_type> variable_type
			= new System.Collections.Generic.Dictionary<long, StaticData.variable_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.vehicle> vehicle
			= new System.Collections.Generic.Dictionary<long, StaticData.vehicle>();
		public System.Collections.Generic.Dictionary<long, StaticData.vehicle_collection_group> vehicle_collection_group
			= new System.Collections.Generic.Dictionary<long, StaticData.vehicle_collection_group>();
		public System.Collections.Generic.Dictionary<long, StaticData.vehicle_collections> vehicle_collections
			= new System.Collections.Generic.Dictionary<long, StaticData.vehicle_collections>();
		public System.Collections.Generic.Dictionary<long, StaticData.vehicle_group> vehicle_group
			= new System.Collections.Generic.Dictionary<long, StaticData.vehicle_group>();
		public System.Collections.Generic.Dictionary<long, StaticData.vehicle_upgrades> vehicle_upgrades
			= new System.Collections.Generic.Dictionary<long, StaticData.vehicle_upgrades>();
		public System.Collections.Generic.Dictionary<long, StaticData.weapon> weapon
			= new System.Collections.Generic.Dictionary<long, StaticData.weapon>();
		public System.Collections.Generic.Dictionary<long, StaticData.weapon_type> weapon_type
			= new System.Collections.Generic.Dictionary<long, StaticData.weapon_type>();
		public System.Collections.Generic.Dictionary<long, StaticData.week_xp_event> week_xp_event
			= new System.Collections.Generic.Dictionary<long, StaticData.week_xp_event>();

		/// <summary>
		/// Fills every table from StaticData.json beside this assembly. A column missing from a row
		/// stays IsNull; a row is keyed by its id.
		/// </summary>
		public void Init()
		{
			// The file is looked for in the application's base directory, not the current working
			// directory; ReadAllText throws FileNotFoundException if it is absent.
			string path = System.IO.Path.Combine(System.AppContext.BaseDirectory, "StaticData.json");
			// The whole file is parsed up front, so malformed JSON throws JsonException before any
			// table is touched.
			using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(path)))
			{
				// Each public field counts as a table, and its exact field name is the JSON
				// property read for it.
				foreach (System.Reflection.FieldInfo table in GetType().GetFields())
				{
					System.Text.Json.JsonElement rows;
					// A table with no matching property is skipped and stays empty; the lookup is
					// case-sensitive.
					if (!doc.RootElement.TryGetProperty(table.Name, out rows))
						continue;

					// For Dictionary<long, T> the second generic argument is the row class, for
					// example StaticData.weapon for the weapon field.
					System.Type rowType = table.FieldType.GetGenericArguments()[1];
					// Rows go into the dictionary made by the field initializer, through the
					// non-generic IDictionary, so one loop serves every row type.
					System.Collections.IDictionary dict = (System.Collections.IDictionary)table.GetValue(this);
					// The property must be a JSON array of objects; EnumerateArray, or
					// TryGetProperty on a non-object element, throws InvalidOperationException
					// otherwise.
					foreach (System.Text.Json.JsonElement jsonRow in rows.EnumerateArray())
					{
						object row = System.Activator.CreateInstance(rowType);
						// Each public field of the row is a column, matched to a JSON property of
						// the same name; JSON properties with no matching field are ignored.
						foreach (System.Reflection.FieldInfo column in rowType.GetFields())
						{
							System.Text.Json.JsonElement value;
							// The value is deserialized into the Variant's type argument and
							// passed to the one-argument Variant constructor; a missing or null
							// value gets the parameterless constructor instead. Example: {"id": 7,
							// "name": null} in the weapon table gives id built from 7, while name
							// and every other column are built empty. A JSON value of the wrong
							// kind, such as a string for an int column, makes JsonSerializer throw
							// JsonException.
							if (jsonRow.TryGetProperty(column.Name, out value) && value.ValueKind != System.Text.Json.JsonValueKind.Null)
								column.SetValue(row, System.Activator.CreateInstance(column.FieldType, System.Text.Json.JsonSerializer.Deserialize(value, column.FieldType.GetGenericArguments()[0])));
							else
								column.SetValue(row, System.Activator.CreateInstance(column.FieldType));
						}

						// The key is read back as Variant<int> and widened to long, so the row
						// class needs a field named id of exactly that type. A repeated id makes
						// Add throw ArgumentException, which stops Init with the earlier tables
						// already filled.
						dict.Add((long)((Sql2Cs.Variant<int>)rowType.GetField("id").GetValue(row)).Value, row);
					}
				}
			}
		}
	}
}
