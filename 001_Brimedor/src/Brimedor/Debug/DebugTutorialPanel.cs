using TrollsModel;
using TrollsModel.TutorialRules;
using UnityEngine.UI;

namespace Brimedor.Debug {
	public class DebugTutorialPanel : AbstractDebugComponentPanel<DebugTutorialPanel> {
		protected override void CreateComponents() {
			AddButton(null, "Refresh", Callback, true);
			AddLabel(string.Empty);

			var typeNames = System.Enum.GetNames(typeof(LocationType));
			// The loop index is cast to LocationType, which assumes the enum values are 0..n-1 in
			// declaration order.
			for (int locationIndex = 0; locationIndex < typeNames.Length; locationIndex++) {
				TutorialRule rule = Tutorials.FindCurrentTutorial((LocationType)locationIndex);
				AddLabel(typeNames[locationIndex], rule != null ? rule.Name : "(null)");

				bool viewed = Singleton<GameProgress>.Instance.IsLocationViewed((LocationType)locationIndex);
				AddLabel("Viewed", viewed ? "true" : "false");
			}
		}

		private void Callback() {
			// Refresh rebuilds the panel from scratch, reading the tutorial state again.
			DestroyItems();
			CreateComponents();
		}
	}
}
