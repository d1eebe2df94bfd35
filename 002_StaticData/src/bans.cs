/*
 * One ban row: the banned account, the moderator's account, a type, a message, and begin and end
 * dates.
 */
using System;
using Sql2Cs;

namespace StaticData
{
	public class bans
	{
		public Variant<int> id;
		public Variant<string> type;
		public Variant<string> message;
		public Variant<int> account_id;
		public Variant<int> moderator_account_id;
		public Variant<DateTime> date_begin;
		public Variant<DateTime> date_end;
	}
}
