/*
 * Debug label showing how many entities of the building's upgrade type are unlocked out of the
 * total, for example "2 / 5 Unlocked".
 */
using Brimedor.Village;

namespace Brimedor.Debug {
	public class DebugUpgradeTypeCount : DebugVillageText {
		protected override string UpdateText(VillageBuildingEntity entity) {
			var upgradeTypeCount = PlayerEntityService.Count(entity.UpgradeType);
			var upgradeTypeUnlocked = PlayerEntityService.CountUnlocked(entity.UpgradeType);

			return string.Format("{0} / {1} Unlocked", upgradeTypeUnlocked, upgradeTypeCount);
		}
	}
}
