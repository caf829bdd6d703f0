using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	/// <summary>
	/// An event is on while any of its weekly or yearly windows is; one with no window is always
	/// on. The day limits are checked by the client against the account's age.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class TimedEventRule : INamedRule, IEventTime {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public TimedEventType Type;

		[ProtoMember(3)] public List<WeeklyEventRule> Weekly;

		[ProtoMember(4)] public List<YearlyEventRule> Yearly;

		[ProtoMember(5)] public int DaysSinceAccountCreation;

		[ProtoMember(6)] public int DaysSinceLastPremiumPurchase;

		public bool AvailableAt(DateTime dateTime) {
			bool hasWindow = false;
			if (Weekly != null) {
				foreach (WeeklyEventRule weekly in Weekly) {
					if (weekly.AvailableAt(dateTime)) return true;
					hasWindow = true;
				}
			}
			if (Yearly != null) {
				foreach (YearlyEventRule yearly in Yearly) {
					if (yearly.AvailableAt(dateTime)) return true;
					hasWindow = true;
				}
			}
			return !hasWindow;
		}
	}
}
