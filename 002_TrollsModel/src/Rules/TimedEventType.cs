/*
 * Classifies timed events: default, rebate, double offer or holiday.
 */
namespace TrollsModel.Rules
{
		public enum TimedEventType
		{
				Default,
				Rebate,
				DoubleOffer,
				Holiday,
		}
}
