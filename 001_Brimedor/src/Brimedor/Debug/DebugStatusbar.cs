/*
 * A per-unit debug label. It shows the unit's buff status string above the unit each frame while
 * the StatusBars setting is on and the string is not empty. Assigning Unit refreshes the bar at
 * once, so it is positioned before the first Update.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug {
	public class DebugStatusbar : BehaviourExt {
		[SerializeField] private GameObject content;
		[SerializeField] private Text statusText;

		private Unit unit;

		public Unit Unit {
			private get { return unit; }
			set {
				unit = value;
				if (Unit == null) return;

				UpdateStatusbar();
			}
		}

		[UsedImplicitly]
		private void Update() {
			// Without a unit, the content is hidden but the object stays alive for reuse.
			if (Unit == null) {
				content.SetActive(false);
				return;
			}
			UpdateStatusbar();
		}

		private void UpdateStatusbar() {
			if (Unit == null) return;
			// Returning here leaves the content's visibility as it was on the last refresh.
			if (Unit.Buffs == null) return;

			var text = Unit.Buffs.DebugStatusString;
			var showBuffs = Singleton<DebugSettings>.Instance.StatusBars && !string.IsNullOrEmpty(text);

			if (content != null)
				content.SetActive(showBuffs);
			if (showBuffs == false) return;

			if (statusText != null)
				statusText.text = text;
			if (Transform != null)
				Transform.position = Unit.StatusbarPoint.position;
		}
	}
}
