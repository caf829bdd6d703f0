/*
 * Describes a grid area from X0,Y0 to X1,Y1 with a count.
 */
namespace TrollsModel.Rules
{
		public interface IGridAreaSetupRule
		{
				int Count { get; set; }
				int X0 { get; set; }
				int Y0 { get; set; }
				int X1 { get; set; }
				int Y1 { get; set; }
		}
}
