namespace TrollsModel.Rules
{
		/// <summary>
		/// AttackSpeed is zero, so an effect without a Type reads as AttackSpeed.
		/// </summary>
		public enum BuffEffectType
		{
				AttackSpeed,
				MoveSpeed,
				Damage,
				Status,
				DamageOverTime,
				HealOverTime,
				DamageImmune,
				Untargetable,
				Shield,
				Vulnerable,
		}
}
