/*
 * Names the events that award experience: achievements, levels and upgrades.
 */
namespace TrollsModel.Rules
{
		public enum ExperienceEventType
		{
				Achievement,
				Level,
				Upgrade
		}
}
