/*
 * Keeps at most one VillageEntityGizmo per village entity, stored on the entity's Gizmo property,
 * and drives it from selection changes in VillageEntityPanel and from the static upgrade events.
 * Gizmos are taken from PoolService on demand. When removed, they are closed first and returned to
 * the pool after a short delay. A gizmo whose upgrade is in progress is only closed on deselection
 * and stays attached to its entity. The tutorial helpers point arrows at buttons on the selected
 * entity's gizmo.
 */
using System.Collections;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using TutorialRules = TrollsModel.TutorialRules;


namespace Brimedor.Village
{
	public class VillageGizmoManager : Singleton<VillageGizmoManager>
	{
		[SerializeField]
		private Transform content;
		[SerializeField]
		private GameObject gizmoPrefab;

		/// <summary>
		/// Each static event handler is removed before it is added, so running Initialize again
		/// does not register it twice.
		/// </summary>
		protected override void Initialize()
		{
			VillageEntityPanel.Instance.AddSelectionChanged(SelectionChanged);
			Upgrades.UpgradeStarted -= UpgradeStarted;
			Upgrades.UpgradeStarted += UpgradeStarted;
			Upgrades.UpgradeCompleted -= UpgradeCompleted;
			Upgrades.UpgradeCompleted += UpgradeCompleted;
		}

		private void OnButtonPanelToggle(bool arg0)
		{
			var buildings = VillageEntityPanel.Instance.VillageEntities;
			for (int i = 0; i < buildings.Count; i++)
			{
				var building = buildings[i];
				if (building != null && building.Gizmo != null)
				{
					RemoveOldGizmo(building);
				}
			}
		}

		/// <summary>
		/// Once an upgrade completes, its entity's gizmo is closed and pooled.
		/// </summary>
		private void UpgradeCompleted(Upgrade obj)
		{
			var entity = VillageEntityPanel.Instance.FindVillageEntity(obj);
			if (entity != null && entity.Gizmo != null)
			{
				StartCoroutine(RemoveGizmo(entity));
			}
		}

		public void UpgradeStarted(VillageEntity entity)
		{
			AddGizmo(entity);
		}

		private void UpgradeStarted(Upgrade data)
		{
			AddGizmo(data);
		}

		/// <summary>
		/// Reselecting an entity that already has a gizmo changes nothing. Reselecting one without
		/// a gizmo falls through, so OpenNewGizmo can create it.
		/// </summary>
		private void SelectionChanged(VillageEntity old, VillageEntity selectedEntity)
		{
			if (old == selectedEntity && old != null && old.Gizmo != null)
				return;
			RemoveOldGizmo(old);
			OpenNewGizmo(selectedEntity);
		}

		/// <summary>
		/// Entities without a resolved Upgrade keep their gizmo untouched. If the upgrade is
		/// started, the gizmo is only closed and stays attached. Otherwise it is removed and
		/// pooled.
		/// </summary>
		private void RemoveOldGizmo(VillageEntity old)
		{
			if (old != null && old.Gizmo != null && old.Upgrade != null)
			{
				if (old.Upgrade.Started)
				{
					old.Gizmo.Close();
				}
				else
				{
					StartCoroutine(RemoveGizmo(old));
				}
			}
		}

		/// <summary>
		/// Campaigns, shops and coming-soon entities never get a gizmo opened by selection.
		/// </summary>
		private void OpenNewGizmo(VillageEntity selectedEntity)
		{
			if (selectedEntity != null)
			{
				if (selectedEntity.IsCampaign)
					return;
				if (selectedEntity.IsShop)
					return;
				if (selectedEntity.ComingSoon)
					return;
				// New gizmos are created here only for buildings whose upgrade resolves.
				if (selectedEntity.IsBuilding && selectedEntity.Upgrade != null)
				{
					if (selectedEntity.Gizmo == null)
						AddGizmo(selectedEntity);
				}
				// A gizmo that already exists, for example one left closed during an upgrade, is
				// simply reopened.
				if (selectedEntity.Gizmo != null)
				{
					selectedEntity.Gizmo.Open();
				}
			}
		}

		private void AddGizmo(Upgrade obj)
		{
			var entity = VillageEntityPanel.Instance.FindVillageEntity(obj);
			AddGizmo(entity);
		}

		private void AddGizmo(VillageEntity villageEntity)
		{
			if (villageEntity != null && villageEntity.Gizmo == null)
			{
				villageEntity.Gizmo = CreateGizmo(villageEntity);
			}
		}

		/// <summary>
		/// The entity is assigned before OnSpawn, because OnSpawn sizes the gizmo from the entity's
		/// GizmoSize.
		/// </summary>
		private VillageEntityGizmo CreateGizmo(VillageEntity entity)
		{
			var gizmo = PoolService.Get<VillageEntityGizmo>(this.gizmoPrefab, this.content);
			gizmo.VillageEntity = entity;
			gizmo.OnSpawn();
			return gizmo;
		}

		/// <summary>
		/// Closing first lets the close animation play during the 0.1-second wait before the object
		/// goes back to the pool.
		/// </summary>
		private IEnumerator RemoveGizmo(VillageEntity entity)
		{
			entity.Gizmo.Close();
			yield return new WaitForSeconds(0.1f);
			// Checked again after the wait, because another RemoveGizmo for the same entity may
			// already have pooled the gizmo and cleared the field.
			if (entity.Gizmo != null)
			{
				PoolService.Put(this.gizmoPrefab, entity.Gizmo.GameObject);
				entity.Gizmo = null;
			}
		}

		/// <summary>
		/// This and the three methods below show an arrow only when the selected entity's Name
		/// matches the action's Entity and the gizmo and target button exist. Otherwise they do
		/// nothing.
		/// </summary>
		public void ShowArrowAtUpgradeButton(TutorialRules.TutorialActionRule action, string textKey)
		{
			var selected = VillageEntityPanel.SelectedEntity;
			if (selected != null && selected.Name == action.Entity)
			{
				var gizmo = selected.Gizmo;
				if (gizmo != null && gizmo.UpgradeButton != null)
					gizmo.UpgradeButton.ShowTutorial(null, action, textKey);
			}
		}
		public void ShowArrowAtSpeedupButton(TutorialRules.TutorialActionRule action, string textKey)
		{
			var selected = VillageEntityPanel.SelectedEntity;
			if (selected != null && selected.Name == action.Entity)
			{
				var gizmo = selected.Gizmo;
				if (gizmo != null && gizmo.SpeedupButton != null)
					gizmo.SpeedupButton.ShowTutorial(null, action, textKey);
			}
		}
		public void ShowArrowAtBarracksButton(TutorialRules.TutorialActionRule action, string textKey)
		{
			var selected = VillageEntityPanel.SelectedEntity;
			if (selected != null && selected.Name == action.Entity)
			{
				var gizmo = selected.Gizmo;
				if (gizmo != null && gizmo.BarracksButton != null)
					gizmo.BarracksButton.ShowTutorial(null, action, textKey);
			}
		}
		public void ShowArrowAtWizardTowerButton(TutorialRules.TutorialActionRule action, string textKey)
		{
			var selected = VillageEntityPanel.SelectedEntity;
			if (selected != null && selected.Name == action.Entity)
			{
				var gizmo = selected.Gizmo;
				if (gizmo != null && gizmo.WizardTowerButton != null)
					gizmo.WizardTowerButton.ShowTutorial(null, action, textKey);
			}
		}
	}



}
