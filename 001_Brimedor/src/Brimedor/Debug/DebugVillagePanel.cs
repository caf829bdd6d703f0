
/*
 * Village debug tab with no controls of its own. Disabling it clears its items and resets
 * Initialized, so it is rebuilt when shown again.
 */
namespace Brimedor.Debug {
	public class DebugVillagePanel : AbstractDebugComponentPanel<DebugVillagePanel> {
		public void OnDisable() {
			Initialized = false;
			DestroyItems();
		}

		protected override void CreateComponents() {
		}
	}
}
