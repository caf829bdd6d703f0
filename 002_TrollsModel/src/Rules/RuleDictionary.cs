using System.Collections.Generic;

namespace TrollsModel.Rules
{
	/// <summary>
	/// A rule table keyed by rule name, as read from one rule file.
	/// </summary>
	public class RuleDictionary<T> : Dictionary<string, T>, IRule where T : class {
		/// <summary>The entry keyed "Default", which templates fall back to; null when absent.</summary>
		public T Default {
			get { return TryGetValue("Default"); }
		}

		/// <summary>Returns null for a null or absent key.</summary>
		public T TryGetValue(string key) {
			T value;
			return key != null && TryGetValue(key, out value) ? value : null;
		}

		public void AddOrUpdate(string key, T value) {
			this[key] = value;
		}

		/// <summary>
		/// Unnamed entries take their key as name, then each entry post processes itself.
		/// </summary>
		public void PostProcessRules() {
			foreach (KeyValuePair<string, T> pair in this) {
				INamedRule named = pair.Value as INamedRule;
				if (named != null && string.IsNullOrEmpty(named.Name)) {
					named.Name = pair.Key;
				}
				IPostProcess postProcess = pair.Value as IPostProcess;
				if (postProcess != null) {
					postProcess.PostProcess();
				}
			}
		}
	}
}
