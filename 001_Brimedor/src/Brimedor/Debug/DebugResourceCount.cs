/*
 * Debug label for a harvesting building. It shows the harvested amount against the level's
 * currency capacity, plus the fill ratio. For example, 250 against 1000 renders "250 / 1,000
 * <type>" followed by "25.0%" on the next line.
 */
using System;
using Brimedor.Village;

namespace Brimedor.Debug {
	public class DebugResourceCount : DebugVillageText {
		protected override string UpdateText(VillageBuildingEntity entity) {
			var upgrade = entity.Upgrade;
			var levelRule = BuildingService.LevelRule(upgrade);
			if (levelRule == null) {
				Log.WarnNullRef("Village", "levelRule", this);
				return String.Empty;
			}

			var amount = upgrade.HarvestAmount;
			// Float division means a capacity of 0 gives Infinity or NaN instead of throwing.
			var percent = (float)amount.Value / (float)levelRule.CurrencyCapacity;

			return string.Format("{0:N0} / {1:N0} {2}\n{3:P1}", amount.Value, levelRule.CurrencyCapacity, amount.FormattedType(), percent);
		}

		protected override bool IsRendering(VillageBuildingEntity entity) {
			var amount = entity.Upgrade.HarvestAmount;
			// The label stays hidden while the amount is negative, even with the village info
			// setting on.
			return base.IsRendering(entity) && amount.Value >= 0;
		}
	}
}
