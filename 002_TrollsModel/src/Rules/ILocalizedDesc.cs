/*
 * Lets a rule expose the localization key for its description.
 */
namespace TrollsModel.Rules
{
		public interface ILocalizedDesc
		{
				string DescLocalizationKey { get; set; }
		}
}
