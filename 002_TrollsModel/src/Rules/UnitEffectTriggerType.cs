/*
 * Names the moments a unit effect fires: stage enter, death, injury.
 */
namespace TrollsModel.Rules
{
		public enum UnitEffectTriggerType
		{
				None,
				StageEnter,
				OnDeath,
				OnInjured,
		}
}
