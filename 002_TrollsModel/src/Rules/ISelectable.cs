/*
 * Lets a rule say whether it can be selected.
 */
namespace TrollsModel.Rules
{
		public interface ISelectable
		{
				bool Selectable { get; set; }
		}
}
