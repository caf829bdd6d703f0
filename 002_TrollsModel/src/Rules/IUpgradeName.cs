/*
 * Lets a rule expose the name of its upgrade, read-only.
 */
namespace TrollsModel.Rules
{
		public interface IUpgradeName
		{
				string UpgradeName { get; }
		}
}
