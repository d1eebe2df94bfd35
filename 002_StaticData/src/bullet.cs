/*
 * One bullet row: its bullet type, speed, explosion radius, power, life time and interactor id.
 */
using Sql2Cs;

namespace StaticData
{
	public class bullet
	{
		public Variant<int> id;
		public Variant<string> name;
		public Variant<int> bullet_type_id;
		public Variant<float> speed;
		public Variant<float> explosion_radius;
		public Variant<int> power;
		public Variant<float> life_time;
		public Variant<int> interactor_id;
	}
}
