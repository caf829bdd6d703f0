/*
 * Decides whether a date falls inside a repeating window: every Weeks-th week offset by
 * WeekNumber, on days FromDayOfWeek to ToDayOfWeek.
 */
using System;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class WeeklyEventRule : IEventTime {
		[ProtoMember(1)] public int FromDayOfWeek { get; set; }

		[ProtoMember(2)] public int ToDayOfWeek { get; set; }

		[ProtoMember(3)] public int Weeks { get; set; }

		[ProtoMember(4)] public int WeekNumber { get; set; }


		public static int FindWeeksSinceOrigin(DateTime dateTime) {
			return (int) (dateTime.Ticks / (TimeSpan.TicksPerDay * 7));
		}

		public bool AvailableAt(DateTime dateTime) {
			int day = (int) dateTime.DayOfWeek;
			// DayOfWeek gives Sunday as 0; moving it to 7 numbers the days 1 for Monday through 7
			// for Sunday.
			if (day == 0) {
				day = 7;
			}
			// Weeks must be nonzero. With Weeks 2 and WeekNumber 1, only odd-numbered weeks match.
			return (FindWeeksSinceOrigin(dateTime) % Weeks == WeekNumber) && InRange(day);
		}

		private bool InRange(int day) {
			if (FromDayOfWeek > ToDayOfWeek) {
				// When From is greater than To, the range wraps past Sunday, so From 6 and To 2
				// accept days 6, 7, 1 and 2.
				return day >= FromDayOfWeek || day <= ToDayOfWeek;
			}
			return FromDayOfWeek <= day && day <= ToDayOfWeek;
		}

		public override string ToString() {
			return string.Format("Days: {0}-{1} in week {2}/{3}",
				FromDayOfWeek, ToDayOfWeek,
				WeekNumber, Weeks);
		}
	}
}
