/*
 * Lets a rule expose its targeting rule, read-only.
 */
namespace TrollsModel.Rules
{
		public interface ITargetingRule
		{
				TargetingRule Targeting { get; }
		}
}
