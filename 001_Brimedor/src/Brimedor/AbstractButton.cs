/*
 * Hooks a Unity Button's onClick to the subclass OnClick during Awake. AddListener appends
 * listeners, while SetListener replaces them all.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor {
	public abstract class AbstractButton : AbstractSelectable<Button, UnityAction> {
		protected abstract void OnClick();

		public override void Awake() {
			base.Awake();
			AddListener(OnClick);
		}

		public override void AddListener(UnityAction action) {
			if (Selectable != null) Selectable.onClick.AddListener(action);
		}

		public override void SetListener(UnityAction action) {
			if (Selectable == null) return;

			// This clears every listener, including the OnClick that Awake added.
			Selectable.onClick.RemoveAllListeners();
			Selectable.onClick.AddListener(action);
		}
	}
}
