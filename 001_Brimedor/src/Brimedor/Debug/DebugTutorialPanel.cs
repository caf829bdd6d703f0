/*
 * The tutorial debug tab. For every LocationType name it lists the current tutorial rule name, or
 * "(null)", and whether that location has been viewed. The Refresh button destroys the items and
 * rebuilds them, so the labels show current progress.
 */
using TrollsModel;
using TrollsModel.TutorialRules;
using UnityEngine.UI;

namespace Brimedor.Debug {
	public class DebugTutorialPanel : AbstractDebugComponentPanel<DebugTutorialPanel> {
		protected override void CreateComponents() {
			// Added before the loop, so it stays at the top through every rebuild.
			AddButton(null, "Refresh", Callback, true);
			AddLabel(string.Empty);

			var typeNames = System.Enum.GetNames(typeof(LocationType));
			// The names include aliases, so each location is read by its name.
			for (int locationIndex = 0; locationIndex < typeNames.Length; locationIndex++) {
				var location = (LocationType)System.Enum.Parse(typeof(LocationType), typeNames[locationIndex]);
				TutorialRule rule = Tutorials.FindCurrentTutorial(location);
				AddLabel(typeNames[locationIndex], rule != null ? rule.Name : "(null)");

				// An alias name shares its value with another name, so it repeats that location's
				// rule and viewed state.
				bool viewed = Singleton<GameProgress>.Instance.IsLocationViewed(location);
				AddLabel("Viewed", viewed ? "true" : "false");
			}
		}

		private void Callback() {
			DestroyItems();
			CreateComponents();
		}
	}
}
