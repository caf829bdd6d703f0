namespace TrollsModel.Rules
{
		/// <summary>
		/// AttackSpeedBonus is zero, so an effect without a Type reads as AttackSpeedBonus.
		/// </summary>
		public enum BuffEffectType
		{
				AttackSpeedBonus,
				MoveSpeedBonus,
				Damage,
				Status,
				DamageOverTime,
				HealOverTime,
				DamageImmunity,
				Untargetable,
				Shield,
				VulnerableToAll,
				Immovable,
		}
}
