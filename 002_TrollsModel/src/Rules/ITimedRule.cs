namespace TrollsModel.Rules
{
		/// <summary>
		/// Used to determine rule types in recursive contexts based on BuffEffectRule.
		/// </summary>
		public interface ITimedRule : ITypedRule
		{
				/// <summary>
				/// Adds a read-only Delay on top of ITypedRule.
				/// </summary>
				float Delay { get; }
		}
}
