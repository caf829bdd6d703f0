/*
 * The gameplay debug tab. It has buttons that run stage and progress cheats, then on/off toggles.
 * Several toggle names match DebugSettings properties that other debug views read, such as
 * StatusBars and Collision.
 */
namespace Brimedor.Debug {
	public class DebugGameplayPanel : AbstractDebugComponentPanel<DebugGameplayPanel> {
		protected override void CreateComponents() {
			// Buttons appear in the order they are added, so reordering these calls reorders the
			// panel.
			AddSettingsButton("Kill All", () => Stage.KillAllVikings());
			AddSettingsButton("Delete Progress", DebugLibrary.NullProgressData);
			AddSettingsButton("Inflict 500 dmg", () => DebugLibrary.InflictDamageAllVikings(500));
			AddSettingsButton("Complete Current Level", () => DebugLibrary.CompleteCurrentLevel(100));
			AddSettingsButton("Complete Next Level", () => DebugLibrary.CompleteNextCampaignLevel());
			AddSettingsButton("Complete Current Chapter", () => DebugLibrary.CompleteChapter());
			AddSettingsButton("Complete Current Campaign", () => DebugLibrary.CompleteCampaign());

			// The second argument matches a DebugSettings property name, for example "StatusBars",
			// which DebugStatusbar reads before it shows a bar.
			AddSettingsToggle("DEBUG_ABILITY_BARS", "AbilityBars");
			AddSettingsToggle("DEBUG_RESERVED_TILES", "ReservedTiles");
			AddSettingsToggle("DEBUG_STATUS_BARS", "StatusBars");
			AddSettingsToggle("DEBUG_TARGETING", "Targeting");
			AddSettingsToggle("DEBUG_GOD_MODE", "GodMode");
			AddSettingsToggle("DEBUG_INFINITE_MOJO", "InfiniteMojo");
			AddSettingsToggle("DEBUG_FAST_RECHARGE", "FastRecharge");
			AddSettingsToggle("DEBUG_COLLISION", "Collision");
		}
	}
}
