/*
 * Decides whether a date lies between FromMonth/FromDay and ToMonth/ToDay in any year, and lets
 * the range wrap past December.
 */
using System;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class YearlyEventRule : IEventTime {
		[ProtoMember(1)] public int FromMonth { get; set; }

		[ProtoMember(2)] public int FromDay { get; set; }

		[ProtoMember(3)] public int ToMonth { get; set; }

		[ProtoMember(4)] public int ToDay { get; set; }

		public override string ToString() {
			return string.Format("Dates: {0:00}{1:00}-{2:00}{3:00}",
				FromMonth, FromDay,
				ToMonth, ToDay);
		}

		public bool AvailableAt(DateTime dateTime) {
			int month = dateTime.Month;
			int day = dateTime.Day;
			if (FromMonth <= ToMonth) {
				if (month < FromMonth || month > ToMonth) {
					return false;
				}
			} else {
				// For a wrapped range such as 12/20 to 1/10, December and January pass and the
				// months between them are rejected.
				if (month < FromMonth && month > ToMonth) {
					return false;
				}
			}
			// Day bounds apply only in the edge months, so with 12/20 to 1/10, Dec 19 and Jan 11
			// both fail.
			if (month == FromMonth && day < FromDay) {
				return false;
			}
			if (month == ToMonth && day > ToDay) {
				return false;
			}
			return true;
		}
	}
}
