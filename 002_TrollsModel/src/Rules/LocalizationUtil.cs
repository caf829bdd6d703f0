namespace TrollsModel.Rules
{
	/// <summary>
	/// Builds the localization keys of rules from their names, e.g. "TrollRockShield" gives
	/// "TROLLROCKSHIELD_NAME" and "TROLLROCKSHIELD_DESC".
	/// </summary>
	public static class LocalizationUtil
	{
		public static string CreateNamedRuleString(string name)
		{
			return (name ?? string.Empty).ToUpperInvariant() + "_NAME";
		}

		public static string CreateNamedRuleString(INamedRule rule)
		{
			return CreateNamedRuleString(rule.Name);
		}

		public static string CreateDescRuleString(string name)
		{
			return (name ?? string.Empty).ToUpperInvariant() + "_DESC";
		}
	}
}
