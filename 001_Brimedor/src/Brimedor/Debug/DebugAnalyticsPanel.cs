using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug {
	/// <summary>
	/// Debug panel listing the user details handed to analytics, oldest first. Lines added while no
	/// panel is open are kept and shown when one opens.
	/// </summary>
	public class DebugAnalyticsPanel : BehaviourExt {
		private static readonly List<string> Lines = new List<string>();
		private static DebugAnalyticsPanel current;

		[SerializeField]
		private Text label;

		public static void Add(string line) {
			Lines.Add(line);
			if (current != null) {
				current.Refresh();
			}
		}

		public void OnEnable() {
			current = this;
			Refresh();
		}

		public void OnDisable() {
			if (current == this) {
				current = null;
			}
		}

		private void Refresh() {
			if (label != null) {
				label.text = string.Join("\n", Lines.ToArray());
			}
		}
	}
}
