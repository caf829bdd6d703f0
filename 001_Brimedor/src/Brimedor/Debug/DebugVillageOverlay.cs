/*
 * Debug village overlay service. It attaches pooled text labels to buildings and keeps one list
 * per label kind. AddVillageEntity decides which kinds a building gets from its currency role and
 * upgrade type, so one building can carry up to three labels. RemoveVillageEntity returns that
 * building's labels to the pool. The public methods are compiled out unless DEBUG is defined.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Brimedor.Village;
using UnityEngine;

namespace Brimedor.Debug {
	public class DebugVillageOverlay : ServiceSingleton<DebugVillageOverlay> {
		[SerializeField] private Transform parent;
		[SerializeField] private GameObject resourceCountPrefab;
		[SerializeField] private GameObject storageCountPrefab;
		[SerializeField] private GameObject upgradeTypeCountPrefab;

		private readonly List<DebugResourceCount> resourceCounts = new List<DebugResourceCount>();
		private readonly List<DebugStorageCount> storageCounts = new List<DebugStorageCount>();
		private readonly List<DebugUpgradeTypeCount> upgradeTypeCounts = new List<DebugUpgradeTypeCount>();

		[Conditional("DEBUG")]
		public void RemoveVillageEntity(VillageBuildingEntity building) {
			if (building == null) {
				Log.ErrorNullRef("Debug", "VillageBuildingEntity", this);
				return;
			}

			// Each list is searched separately, so a building without a given label kind is
			// skipped for that kind.
			RemoveDebugVillageText(building, resourceCounts, resourceCountPrefab);
			RemoveDebugVillageText(building, storageCounts, storageCountPrefab);
			RemoveDebugVillageText(building, upgradeTypeCounts, upgradeTypeCountPrefab);
		}

		private static void RemoveDebugVillageText<T>(VillageBuildingEntity building, List<T> texts, GameObject prefab) where T : DebugVillageText {
			// Only the first match is removed. A building added twice keeps one label per list
			// until it is removed again.
			var debugResource = texts.FindFirstOrDefault(count => count.VillageBuildingEntity == building);
			if (debugResource != null) {
				// The label goes back under the same prefab it was taken with, so the pool can
				// hand it out again.
				PoolService.Put(prefab, debugResource.GameObject);
				texts.Remove(debugResource);
			}
		}

		[Conditional("DEBUG")]
		public void AddVillageEntity(VillageBuildingEntity building) {
			if (building == null) {
				Log.ErrorNullRef("Debug", "building", this);
				return;
			}

			var upgrade = building.Upgrade;
			if (upgrade == null) {
				Log.ErrorNullRef("Debug", "upgrade", this);
				return;
			}

			// These checks are independent, so a building that both mines and stores a currency
			// gets both labels.
			if (Singleton<Harvest>.Instance.IsCurrencyMine(upgrade))
				AddVillageText(building, resourceCounts, resourceCountPrefab, parent);
			if (Singleton<Harvest>.Instance.IsCurrencyStorage(upgrade))
				AddVillageText(building, storageCounts, storageCountPrefab, parent);
			if (building.UpgradeType != TrollsModel.Rules.UpgradeType.None)
				AddVillageText(building, upgradeTypeCounts, upgradeTypeCountPrefab, parent);
		}

		private static void AddVillageText<T>(VillageBuildingEntity building, List<T> texts, GameObject prefab, Transform parent) where T : DebugVillageText {
			if (building.HarvestNumberPoint == null) {
				// Without this anchor, no label can be placed, so this kind is skipped for the
				// building.
				Log.ErrorNullRef("Debug", "building.HarvestNumberPoint on " + building, building);
				return;
			}

			// The anchor's world position is converted into the parent's local space, where the
			// pooled label is placed.
			var text = PoolService.Get(prefab, parent, parent.InverseTransformPoint(building.HarvestNumberPoint.position),
				Quaternion.identity, Vector3.one);

			var villageText = text.GetComponent<T>();
			if (villageText == null) {
				Log.ErrorNullRef("Debug", "T");
				return;
			}
			villageText.VillageBuildingEntity = building;
			texts.Add(villageText);
		}
	}
}
