namespace TrollsModel.Rules
{		
		/// <summary>
		/// None is zero, so a condition with no Type set always holds.
		/// </summary>
		public enum AbilityConditionType
		{
				None,
				Incompatible,
				HealthPercentBelowEqual,
				HasBuff,
				HasNotBuff,
		}
}
