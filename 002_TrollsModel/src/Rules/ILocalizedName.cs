namespace TrollsModel.Rules
{
		/// <summary>
		/// Lets code read or set the localization key without knowing the rule type.
		/// </summary>
		public interface ILocalizedName
		{
				/// <summary>The name to show in the client if different from Name.</summary>
				string NameLocalizationKey { get; set; }
		}
}
