/*
 * Lets a rule expose a settable integer index.
 */
namespace TrollsModel.Rules
{
		public interface IIndexedRule
		{
				int Index { get; set; }
		}
}
