using System.Collections.Generic;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Derives what the rule files leave out: localization keys from names, names of dictionary
	/// entries from their keys, and the names and indices of levels.
	/// </summary>
	public static class PostProcessUtil
	{
		/// <summary>
		/// Empty localization keys are made from Name, e.g. "Barracks" gives "BARRACKS_NAME".
		/// </summary>
		public static void PostProcess(INamedRule rule)
		{
			var localizedName = rule as ILocalizedName;
			if (localizedName != null && string.IsNullOrEmpty(localizedName.NameLocalizationKey)) {
				localizedName.NameLocalizationKey = LocalizationUtil.CreateNamedRuleString(rule.Name);
			}
			var localizedDesc = rule as ILocalizedDesc;
			if (localizedDesc != null && string.IsNullOrEmpty(localizedDesc.DescLocalizationKey)) {
				localizedDesc.DescLocalizationKey = LocalizationUtil.CreateDescRuleString(rule.Name);
			}
		}

		/// <summary>
		/// Post processes the rule and then each of its levels: an unnamed level takes the rule's
		/// name, an unset index its place in the list.
		/// </summary>
		public static void PostProcess<T>(INamedRule rule, IContainsLevels<T> container)
		{
			PostProcess(rule);
			if (container.Levels == null) return;
			for (int i = 0; i < container.Levels.Count; i++) {
				T level = container.Levels[i];
				var named = level as INamedRule;
				if (named != null && string.IsNullOrEmpty(named.Name)) {
					named.Name = rule.Name;
				}
				var indexed = level as IIndexedRule;
				if (indexed != null && indexed.Index == 0) {
					indexed.Index = i;
				}
				var postProcess = level as IPostProcess;
				if (postProcess != null) {
					postProcess.PostProcess();
				}
			}
		}

		/// <summary>
		/// Unnamed entries take their key as name; indexed entries take the index of the level
		/// that holds them.
		/// </summary>
		public static void PostProcessDictionaryName<T>(Dictionary<string, T> dictionary, int index)
		{
			if (dictionary == null) return;
			foreach (KeyValuePair<string, T> pair in dictionary) {
				var named = pair.Value as INamedRule;
				if (named != null && string.IsNullOrEmpty(named.Name)) {
					named.Name = pair.Key;
				}
				var indexed = pair.Value as IIndexedRule;
				if (indexed != null) {
					indexed.Index = index;
				}
			}
		}
	}
}
