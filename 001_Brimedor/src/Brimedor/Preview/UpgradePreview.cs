/*
 * Shows a preview of one upgrade: a unit, spell, ultimate or village building, or a worker
 * placeholder. A caller sets either UpgradeRule or IsWorker, since the two exclude each other.
 * Create then builds and shows the matching sub-preview, UpdateData refreshes it, and Put releases
 * everything before the panel is reused. A building preview is a pooled village entity held in
 * villageEntity until PutBuilding returns it.
 */
using System;
using Brimedor.Village;
using UnityEngine;

namespace Brimedor.Preview {
	[Serializable]
	public class UpgradePreview {
		#pragma warning disable 649
		[SerializeField]
		private UnitPreview unit;
		[SerializeField]
		private Transform villageEntityContent;
		/// <summary>
		/// Both are set by CreateBuilding; villageEntity stays null when the rule lookup or pooling
		/// fails, and Create uses that to hide the building content.
		/// </summary>
		private TrollsModel.VillageEntityRule villageEntityRule;
		private VillageEntitySettings villageEntity;
		[SerializeField]
		private SpellPreview spell;
		[SerializeField]
		private SpellPreview ultimate;
		[SerializeField]
		private GameObject workerContent;
		[NonSerialized]
		private bool isWorker;
		#pragma warning restore 649
		[NonSerialized]
		private TrollsModel.Rules.UpgradeRule upgradeRule;

		// Extensions
		#region Locked
		#pragma warning disable 649
		[SerializeField]
		private TextContent levelText;
		[SerializeField]
		private ContentPanel locked;
		#pragma warning restore 649
		#endregion
		public bool IsWorker {
			get {
				return isWorker;
			}
			// Setting true clears UpgradeRule; the paired setter only writes back false, so the
			// two setters never call each other in a loop.
			set {
				isWorker = value;
				if (value) {
					UpgradeRule = null;
				}
			}
		}
		public TrollsModel.Rules.UpgradeRule UpgradeRule {
			get {
				return upgradeRule;
			}
			set {
				upgradeRule = value;
				if (value != null) {
					IsWorker = false;
				}
			}
		}
		public IAlpha MaterialEffect {
			get {
				return unit.MaterialEffect;
			}
		}
		#region InternalCreatorMethods
		private void CreateBuilding(TrollsModel.Rules.UpgradeRule rule) {
			if (rule.Type != TrollsModel.Rules.UpgradeType.Building) {
				return;
			}
			// The two failures are logged separately: no rule found for the upgraded entity, or no
			// pooled prefab found for that rule.
			villageEntityRule = BuildingService.GetVillageEntityRule(rule);
			if (villageEntityRule == null) {
				Log.Error("UpgradePreview", ErrorCode.BuildingPrefabError, "Failed to find a villageEntity named " + rule.UpgradedEntityName);
				return;
			}
			villageEntity = PoolService.Get(villageEntityRule, villageEntityContent, true);
			if (villageEntity == null) {
				Log.Error("UpgradePreview", ErrorCode.BuildingPrefabError, "Failed to find a villageEntity prefab for " + rule.UpgradedEntityName);
				return;
			}
		}

		private void CreateWorker() {
			workerContent.SetActive(IsWorker);
		}
		#endregion

		/// <summary>
		/// Releases every sub-preview; UpgradeEntry calls this before assigning a new rule, so the
		/// previous building goes back to the pool.
		/// </summary>
		public void Put() {
			unit.PutUnit();
			PutBuilding();
			ultimate.PutSpell();
			spell.PutSpell();
		}
		
		private void PutBuilding() {
			if (villageEntity != null) {
				PoolService.Put(villageEntityRule, villageEntity);
				// Cleared so that a later Create without a building rule hides the building
				// content, and a second Put does not return the entity twice.
				villageEntity = null;
			}
		}

		/// <summary>
		/// Only the sub-preview matching the rule's type is created here; the block below activates
		/// each sub-preview only if it actually holds a unit or spell.
		/// </summary>
		public void Create(int level, int prefablevel, float decolorAmount = 0) {
			if (UpgradeRule != null) {
				switch (UpgradeRule.Type) {
					case TrollsModel.Rules.UpgradeType.Unit:
						unit.CreateUnit(UpgradeRule);
						break;
					case TrollsModel.Rules.UpgradeType.Spell:
						spell.CreateSpell(UpgradeRule);
						break;
					case TrollsModel.Rules.UpgradeType.Building:
						CreateBuilding(UpgradeRule);
						break;
					case TrollsModel.Rules.UpgradeType.Ultimate:
						ultimate.CreateSpell(UpgradeRule);
						break;
				}
			}
			// Runs even when there is no rule, so a worker-only preview still toggles
			// workerContent.
			CreateWorker();

			// Show all created visible upgrades
			if (ultimate.HasContent) {
				ultimate.SetActive(ultimate.HasSpell);
			}
			if (spell.HasContent) {
				spell.SetActive(spell.HasSpell);
			}
			if (unit.HasContent) {
				unit.SetActive(unit.HasUnit);
			}
			if (villageEntityContent != null) {
				villageEntityContent.gameObject.SetActive(villageEntity != null);
			}

			UpdateData(level, prefablevel, decolorAmount);
		}

		public void Collect() {
			unit.Celebrate();
		}

		// Update interface with data: Level, ... 
		public void UpdateData(int level, int prefabLevel, float decolorAmount = 0) {
			if (UpgradeRule == null) {
				return;
			}
			
			// Level text
			var isUnlocked = level > 0;
			// The lock panel shows only at level 0 when the upgrade cannot be started yet; e.g.
			// level 0 but upgradable hides the lock and shows level text reading 1, because
			// Mathf.Max lifts 0 to 1.
			var isUnlockable = Upgrades.Instance.CanUpgrade(Upgrades.Instance.Upgrade(UpgradeRule));
			if (locked != null && locked.HasContent) {
				locked.SetActive(!isUnlocked && !isUnlockable);
			}

			if (levelText != null && levelText.HasContent) {
				levelText.SetActive(isUnlocked || isUnlockable);
				levelText.SetParameter(Mathf.Max(1, level));
			}
			
			switch (UpgradeRule.Type) {
				case TrollsModel.Rules.UpgradeType.Unit:
					// Previews are loaded
					unit.SetDecolor(decolorAmount);
					break;
				case TrollsModel.Rules.UpgradeType.Spell:
					spell.SetDecolor(decolorAmount);
					break;
				case TrollsModel.Rules.UpgradeType.Building:
					// The building preview is loaded
					villageEntity.SetDecolor(decolorAmount);
					// prefabLevel is used only here, to pick the building's visual stage; the
					// other types ignore it.
					villageEntity.UpdateBuilding(prefabLevel);
					break;
				case TrollsModel.Rules.UpgradeType.Ultimate:
					ultimate.SetDecolor(decolorAmount);
					break;
			}
		}

		public void UpdateUnitAlpha(float alpha) {
			unit.SetAlpha(alpha);
		}
	}
}
