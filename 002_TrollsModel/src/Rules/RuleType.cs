namespace TrollsModel.Rules
{
		/// <summary>
		/// An enumeration over the different rule types stored in <see cref="ITypedRule"/> recursive rule
		/// objects.
		/// </summary>
		public enum RuleType
		{
				/// <summary>
				/// ApplyAttack is zero, so a typed rule with an unset Type reads as ApplyAttack.
				/// </summary>
				ApplyAttack,
				ApplyBuff,
				ApplyHeal,
				ApplyKnockback,
				ApplySpawn,
				Fx,
		}
}
