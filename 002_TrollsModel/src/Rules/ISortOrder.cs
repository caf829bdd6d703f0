/*
 * Lets a rule expose an integer used to order it.
 */
namespace TrollsModel.Rules
{
		public interface ISortOrder
		{
				int SortOrder { get; set; }
		}
}
