namespace TrollsModel.Rules
{		
		/// <summary>
		/// True is zero, so a condition with no Type set reads as True.
		/// </summary>
		public enum AbilityConditionType
		{
				True,
				False,
				HealthPercentBelow,
				Buffed,
				NotBuffed,
		}
}
