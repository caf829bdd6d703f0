namespace TrollsModel.Rules
{
		/// <summary>
		/// Melee is zero, so an attack with no type set defaults to Melee.
		/// </summary>
		public enum AttackType
		{
				/// <summary>The default, used in Ragnarok.</summary>
				Melee,
				/// <summary>The default, used in Wizard Tower.</summary>
				Ranged,
				/// <summary>Used with buffs/heals etc. that is not counted as an attack.</summary>
				Reactive,
				/// <summary>Lasted for a timed duration at the target.</summary>
				ContinuousMelee,
				Reflected,
		}
}
