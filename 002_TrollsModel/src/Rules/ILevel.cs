/*
 * Lets a rule expose a settable integer level.
 */
namespace TrollsModel.Rules
{
		public interface ILevel
		{
				int Level { get; set; }
		}
}
