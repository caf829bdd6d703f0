/*
 * Keeps a village building's look in step with its upgrade. Create hooks the click and the
 * upgrade-started and upgrade-collected events, and each event for this building reruns
 * UpdateBuilding. UpdateBuilding shows the building at its prefab level once the level is above
 * zero, and otherwise takes a construction site from the pool; it also adds a pooled resource icon
 * when the level rule names a currency. Update feeds that icon and the storage fill each frame,
 * and Destroy unhooks the events and returns the pooled objects.
 */
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
	/// <summary>
	/// A building on the village map: it shows its level, or its construction site while unbuilt,
	/// fills with what its mine holds and harvests it when clicked.
	/// </summary>
	public class VillageBuildingEntity : VillageEntity
	{
		/// <summary>
		/// The prefabs are kept so that each pooled object goes back to the pool it came from.
		/// </summary>
		private GameObject constructionPrefab;
		private GameObject constructionSite;
		private GameObject resourcePrefab;
		private ResourceIcon resourceIcon;

		public override void Create()
		{
			base.Create();
			this.Settings.Button.onClick.AddListener(HarvestEntity);
			Upgrades.UpgradeStarted += OnUpgradeChanged;
			Upgrades.UpgradeCollected += OnUpgradeChanged;
			UpdateBuilding();
		}

		public override void Destroy()
		{
			Upgrades.UpgradeStarted -= OnUpgradeChanged;
			Upgrades.UpgradeCollected -= OnUpgradeChanged;
			PutConstructionSite();
			if (this.resourceIcon != null)
			{
				PoolService.Put(this.resourcePrefab, this.resourceIcon.GameObject);
				this.resourceIcon = null;
			}
			base.Destroy();
		}

		private void OnUpgradeChanged(Upgrade upgrade)
		{
			// Upgrades of other buildings are ignored by name.
			if (upgrade != null && upgrade.UpgradeName == this.BuildingName)
				UpdateBuilding();
		}

		private void UpdateBuilding()
		{
			var upgrade = this.Upgrade;
			if (upgrade == null)
				return;

			bool built = upgrade.Level > 0;
			this.Settings.SetActive(built);
			this.Settings.UpdateBuilding(PlayerEntityService.PrefabLevel(this.UpgradeRule, upgrade.Level));
			if (built)
				PutConstructionSite();
			else if (this.constructionSite == null)
			{
				// An empty path falls back to the panel's default site, and the null check on
				// constructionSite keeps one site per building across refreshes.
				var path = this.VillageEntityRule.ConstructionSitePrefab;
				this.constructionPrefab = string.IsNullOrEmpty(path)
					? Singleton<VillageEntityPanel>.Instance.DefaultConstructionPrefab
					: Resources.Load<GameObject>(path);
				if (this.constructionPrefab != null)
					this.constructionSite = PoolService.Get(this.constructionPrefab, this.Transform);
			}

			// A mine gets the icon that shows what it holds.
			var levelRule = BuildingService.LevelRule(upgrade);
			// The icon is made once and then kept, and a level rule with Currency.None gets no
			// icon.
			if (this.resourceIcon == null && levelRule != null && levelRule.Currency != Currency.None)
			{
				this.resourcePrefab = Singleton<VillageEntityPanel>.Instance.FindResourcePrefab(levelRule.Currency);
				if (this.resourcePrefab != null)
					this.resourceIcon = PoolService.Get<ResourceIcon>(this.resourcePrefab, this.StatusIconPoint);
			}
		}

		private void PutConstructionSite()
		{
			if (this.constructionSite == null)
				return;
			PoolService.Put(this.constructionPrefab, this.constructionSite);
			this.constructionSite = null;
		}

		/// <summary>
		/// The icon counts what the mine holds and the building fills by its share of the capacity,
		/// e.g. 250 of 1000 shows the quarter-full storage.
		/// </summary>
		[UsedImplicitly]
		public void Update()
		{
			if (this.resourceIcon == null || this.Upgrade == null)
				return;
			var amount = this.Upgrade.HarvestAmount.Value;
			this.resourceIcon.Count = amount;
			var levelRule = BuildingService.LevelRule(this.Upgrade);
			// A capacity of zero is skipped so that the share is never divided by zero.
			if (this.Settings.Building != null && levelRule != null && levelRule.CurrencyCapacity > 0)
				this.Settings.UpdateResourceStorage((float)amount / levelRule.CurrencyCapacity);
		}

		public override void HarvestEntity()
		{
			var upgrade = this.Upgrade;
			if (upgrade == null)
				return;
			var harvest = Singleton<Harvest>.Instance.HarvestUpgrade(upgrade);
			// An empty harvest plays no effect.
			if (harvest.Value <= 0)
				return;
			Singleton<HarvestingEffectManager>.Instance.Harvest(this, harvest);
			if (this.resourceIcon != null)
				this.resourceIcon.Harvest();
		}
	}
}
