using System.Collections;
using UnityEngine.Events;

namespace Brimedor.Debug {
	/// <summary>
	/// A debug tab whose controls are created the first time it is enabled after the rules and
	/// progress have loaded; clearing Initialized has them created again on the next enable.
	/// </summary>
	public abstract class AbstractDebugComponentPanel<T> : UGUIComponentPanel<T> where T : class {
		public bool Initialized { get; set; }

		protected abstract void CreateComponents();

		public void OnEnable() {
			StartCoroutine(CreateWhenReady());
		}

		private IEnumerator CreateWhenReady() {
			while (WaitForRulesAndProgress.Wait) {
				yield return null;
			}
			if (!Initialized) {
				Initialized = true;
				CreateComponents();
			}
		}

		protected void AddSettingsButton(string label, UnityAction action) {
			AddButton(null, label, action);
		}

		/// <summary>
		/// A toggle bound by reflection to the DebugSettings bool property of that name.
		/// </summary>
		protected void AddSettingsToggle(string labelKey, string settingName) {
			AddToggle(labelKey, value => DebugPopup.SetValue(settingName, value), DebugPopup.GetValue<bool>(settingName));
		}
	}
}
