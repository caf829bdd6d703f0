using System;
using Brimedor.Preview;
using UnityEngine;

namespace Brimedor.Village {
	/// <summary>
	/// One display mode of an AvailableUpgradeEntry; it shows its content and the village entity that
	/// does the work, or a worker.
	/// </summary>
	[Serializable]
	public class CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private GameObject content;
		[SerializeField]
		private UpgradePreview source;
		#pragma warning restore 0649

		public virtual void Initialize() {
			content.SetActive(true);
		}

		/// <summary>
		/// Without an entity, or with one that has no upgrade, the worker is shown.
		/// </summary>
		protected void UpdateSource(TrollsModel.VillageEntityRule villageEntityRule) {
			source.Put();
			var upgrade = villageEntityRule != null ? Upgrades.Instance.Upgrade(villageEntityRule.UpgradeName) : null;
			if (upgrade == null) {
				source.IsWorker = true;
				source.Create(0, 0);
				return;
			}
			source.UpgradeRule = upgrade.Rule;
			source.Create(upgrade.Level, PlayerEntityService.PrefabLevel(upgrade.Rule, upgrade.Level));
		}
	}
}
