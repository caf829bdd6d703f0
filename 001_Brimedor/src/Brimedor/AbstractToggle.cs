/*
 * Hooks a Unity Toggle's onValueChanged to the subclass OnClick(bool) during Awake. SetListener
 * replaces all value-changed listeners, including that one.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor {
	public abstract class AbstractToggle : AbstractSelectable<Toggle, UnityAction<bool>> {
		protected abstract void OnClick(bool value);

		public override void Awake() {
			base.Awake();
			AddListener(OnClick);
		}

		public override void AddListener(UnityAction<bool> action) {
			if (Selectable != null) Selectable.onValueChanged.AddListener(action);
		}

		public override void SetListener(UnityAction<bool> action) {
			if (Selectable == null) return;

			Selectable.onValueChanged.RemoveAllListeners();
			Selectable.onValueChanged.AddListener(action);
		}
	}
}
