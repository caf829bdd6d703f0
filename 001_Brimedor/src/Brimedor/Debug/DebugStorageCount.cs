/*
 * Debug label for storage buildings. For each currency in the level's storage table, it lists the
 * current amount against that capacity and the ratio between them. It returns an empty string when
 * the level rule or its storage table is missing, or when the table is empty.
 */
using System;
using System.Text;
using Brimedor.Village;
using TrollsModel;

namespace Brimedor.Debug {
	public class DebugStorageCount : DebugVillageText {
		protected override string UpdateText(VillageBuildingEntity entity) {
			var levelRule = BuildingService.LevelRule(entity.Upgrade);
			if (levelRule == null)
				return String.Empty;
			var storageDictionary = levelRule.Storage;
			if (storageDictionary == null)
				return String.Empty;

			var storage = new StringBuilder(10);
			foreach (var kvp in storageDictionary) {
				// The amount comes from Currencies.Get with only the currency key, so it is not
				// tied to this building.
				var amount = Currencies.Get(kvp.Key);
				var percent = (float)amount / kvp.Value;
				// Each currency adds two lines, for example "300 / 1,200 <type>" then "25.0%".
				// AppendLine adds the line break between entries.
				storage.AppendLine(string.Format("{0:N0} / {1:N0} {2}\n{3:P1}", amount, kvp.Value, CurrencyValue.Format(kvp.Key), percent));
			}
			return storage.ToString();
		}
	}
}
