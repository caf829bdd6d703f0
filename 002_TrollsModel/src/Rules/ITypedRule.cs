namespace TrollsModel.Rules
{
		/// <summary>
		/// Used to determine rule types in recursive contexts based on BuffEffectRule.
		/// </summary>
		public interface ITypedRule
		{
				/// <summary>
				/// Lets recursive handling branch on RuleType without casting to concrete classes.
				/// </summary>
				RuleType Type { get; }
		}
}
