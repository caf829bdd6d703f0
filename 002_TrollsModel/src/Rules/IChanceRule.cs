/*
 * Lets a rule expose a settable float chance value.
 */
namespace TrollsModel.Rules
{
		public interface IChanceRule
		{
				float Chance { get; set; }
		}
}
