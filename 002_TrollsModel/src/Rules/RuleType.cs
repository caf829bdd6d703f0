namespace TrollsModel.Rules
{
		/// <summary>
		/// An enumeration over the different rule types stored in <see cref="ITypedRule"/> recursive rule
		/// objects.
		/// </summary>
		public enum RuleType
		{
				/// <summary>
				/// Attack is zero, so a typed rule with an unset Type reads as Attack.
				/// </summary>
				Attack,
				Buff,
				Heal,
				Knockback,
				Spawn,
				Fx,
		}
}
