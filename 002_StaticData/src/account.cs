/*
 * Declares an account record whose every field is a Variant, so each column carries its own null
 * flag alongside its value.
 */
using System;
using Sql2Cs;

namespace StaticData
{
	public class account
	{
		/// <summary>
		/// These public fields start as null references until a Variant is assigned, so IsNull can
		/// only be read after the field has been given one.
		/// </summary>
		public Variant<int> id;
		public Variant<string> login;
		public Variant<string> password;
		public Variant<string> email;
		public Variant<string> name;
		public Variant<int> money;
		public Variant<int> gold;
		public Variant<int> vehicle_id;
		public Variant<int> storage_id;
		public Variant<int> revarded_ads;
		/// <summary>
		/// DateTime is a value type that cannot be null by itself, so wrapping it is what lets
		/// these time columns be marked absent.
		/// </summary>
		public Variant<DateTime> last_connected_time;
		public Variant<DateTime> last_revarded_ads_time;
		public Variant<string> device_id;
		public Variant<string> device_info;
		public Variant<DateTime> last_sale_time;
		public Variant<int> expirience;
		public Variant<int> type;
		public Variant<DateTime> ban_chat;
		public Variant<int> event_week_reward;
		public Variant<int> event_week_place;
		public Variant<DateTime> last_pickup_gift_time;
		public Variant<int> last_pickup_gift;
		public Variant<string> guid;
		public Variant<DateTime> upgrade_start_time;
		public Variant<int> vehicle_slot_id;
		public Variant<DateTime> vip_expires;
	}
}
