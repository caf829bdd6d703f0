/*
 * Chooses whose units a targeting picks: hostile, friendly or source.
 */
namespace TrollsModel.Rules
{
		public enum UnitSideTargeting
		{
				Hostile,
				Friendly,
				Source,
		}
}
