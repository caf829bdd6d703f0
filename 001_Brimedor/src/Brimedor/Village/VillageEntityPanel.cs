/*
 * Builds the village's clickable entities and tracks the selected one. On every rules change it
 * destroys all entities it made, then creates one child per village entity rule under content,
 * with a building, portal or plain component chosen by the rule. A click fires EntityClicked and
 * then selects the entity. Every selection change is broadcast as (previous, current) through
 * SelectionChanged.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Brimedor;
using Brimedor.Tutorial;

namespace Brimedor.Village
{
  /// <summary>
  /// Carries the previously selected entity and the new one; either may be null.
  /// </summary>
  [System.Serializable]
  public class SelectionEvent : UnityEvent<VillageEntity, VillageEntity>{}

  [System.Serializable]
  public class VillageEntityEvent : UnityEvent<VillageEntity>{}

  public class VillageEntityPanel : ServiceSingleton<VillageEntityPanel>
  {
    /// <summary>
    /// Entities in rule enumeration order; 20 is only the initial capacity.
    /// </summary>
    public readonly List<VillageEntity> VillageEntities = new List<VillageEntity>(20);

    [SerializeField]
    private GraphicRaycaster raycaster;

    [SerializeField]
    private SelectionEvent SelectionChanged = new SelectionEvent();

    [SerializeField]
    private VillageEntityEvent EntityClicked = new VillageEntityEvent();

    [SerializeField]
    private Transform content;

    [SerializeField, TwoColumnList("currency", "prefab")]
    private List<CurrencyPrefab> currencies;

    [SerializeField]
    private GameObject defaultConstructionPrefab;

    [SerializeField]
    private GameObject upgradeCompletePrefab;

    [SerializeField]
    private GameObject upgradeCollectedPrefab;

    /// <summary>
    /// Static, so the selection is shared by all instances and read through the static
    /// SelectedEntity getter.
    /// </summary>
    private static VillageEntity selectedEntity;

    public GameObject DefaultConstructionPrefab
    {
      get { return defaultConstructionPrefab; }
    }

    public GameObject UpgradeCompletePrefab
    {
      get { return upgradeCompletePrefab; }
    }

    public GameObject UpgradeCollectedPrefab
    {
      get { return upgradeCollectedPrefab; }
    }

    public static VillageEntity SelectedEntity
    {
      get { return selectedEntity; }
    }

    protected override void InitializeService()
    {
      Rules.AddRulesChangedListener(OnRulesChanged, true);
    }

    protected override void OnDestroy()
    {
      // Deregistering here stops later rules changes from calling OnRulesChanged on this destroyed
      // panel.
      Rules.DeregisterRulesChangedListener(OnRulesChanged);
      base.OnDestroy();
    }

    private void OnRulesChanged()
    {
      // Destroying first means entities built from the old rules never sit alongside the new ones.
      DestroyVillageEntities();
      CreateVillageEntities();
    }

    private void DestroyVillageEntities()
    {
      for (int i = 0; i < VillageEntities.Count; i++)
      {
        VillageEntity villageEntity = VillageEntities[i];
        villageEntity.Destroy();
      }
      VillageEntities.Clear();
    }

    private void CreateVillageEntities()
    {
      RuleDictionary<VillageEntityRule> entityDictionary = Rules.VillageEntities;
      foreach (KeyValuePair<string,VillageEntityRule> keyValuePair in entityDictionary)
      {
        VillageEntityRule rule = keyValuePair.Value;
        GameObject go = TransformHelper.CreateUIChild(content, rule.Name, new Vector2(rule.X, rule.Y));

        VillageEntity villageEntity;
        // IsBuilding is tested before IsCampaign, so a rule flagged as both becomes a building
        // entity.
        if (rule.IsBuilding)
        {
          villageEntity = go.AddComponent<VillageBuildingEntity>();
        }
        else if (rule.IsCampaign)
        {
          villageEntity = go.AddComponent<VillagePortalEntity>();
        }
        else
        {
          villageEntity = go.AddComponent<VillageEntity>();
        }

        villageEntity.VillageEntityRule = rule;
        villageEntity.GameObject.layer = gameObject.layer;
        villageEntity.Create();
        VillageEntities.Add(villageEntity);
      }
    }

    [UsedImplicitly]
    public void ClearSelection()
    {
      SelectEntity(null);
    }

    /// <summary>
    /// Linear search where the first matching entry wins; returns null if no entry has this
    /// currency.
    /// </summary>
    public GameObject FindResourcePrefab(Currency currency)
    {
      for (int i = 0; i < currencies.Count; i++)
      {
        CurrencyPrefab prefab = currencies[i];
        if (prefab.Currency == currency)
        {
          return prefab.Prefab;
        }
      }
      return null;
    }

    /// <summary>
    /// EntityClicked handlers run before the selection changes and SelectionChanged fires.
    /// </summary>
    public void ClickEntity(VillageEntity entity)
    {
      EntityClicked.Invoke(entity);
      SelectEntity(entity);
    }

    /// <summary>
    /// Selecting the same entity again still fires SelectionChanged with previous equal to current;
    /// passing null clears the selection.
    /// </summary>
    private void SelectEntity(VillageEntity entity)
    {
      VillageEntity previous = selectedEntity;
      selectedEntity = entity;
      SelectionChanged.Invoke(previous, selectedEntity);
    }

    public void SelectCampaign(CampaignRule campaign)
    {
      SelectCampaign(campaign.Name);
    }

    /// <summary>
    /// Selects the first entity whose CampaignName matches; with no match the selection is
    /// unchanged.
    /// </summary>
    public void SelectCampaign(string campaignName)
    {
      for (int i = 0; i < VillageEntities.Count; i++)
      {
        VillageEntity entity = VillageEntities[i];
        if (entity.CampaignName != campaignName)
        {
          continue;
        }

        SelectEntity(entity);
        break;
      }
    }

    public void SelectUpgrade(UpgradeRule upgrade)
    {
      SelectUpgrade(upgrade.Name);
    }

    public void SelectUpgrade(Upgrade upgrade)
    {
      SelectUpgrade(upgrade.UpgradeName);
    }

    /// <summary>
    /// Same as SelectCampaign but matched on BuildingName.
    /// </summary>
    public void SelectUpgrade(string upgradeName)
    {
      for (int i = 0; i < VillageEntities.Count; i++)
      {
        VillageEntity entity = VillageEntities[i];
        if (entity.BuildingName != upgradeName)
        {
          continue;
        }

        SelectEntity(entity);
        break;
      }
    }

    /// <summary>
    /// Removing first means registering the same handler twice still leaves one subscription.
    /// </summary>
    public void AddEntityClicked(UnityAction<VillageEntity> onvillageEntityClicked)
    {
      EntityClicked.RemoveListener(onvillageEntityClicked);
      EntityClicked.AddListener(onvillageEntityClicked);
    }

    public void AddSelectionChanged(UnityAction<VillageEntity, VillageEntity> onVillageSelectionChanged)
    {
      SelectionChanged.RemoveListener(onVillageSelectionChanged);
      SelectionChanged.AddListener(onVillageSelectionChanged);
      // The new listener is called at once with a null previous entity and the current selection,
      // so it syncs without waiting for a change.
      onVillageSelectionChanged.Invoke(null, selectedEntity);
    }

    public VillageEntity FindVillageEntity(Upgrade upgrade)
    {
      for (int i = 0; i < VillageEntities.Count; i++)
      {
        VillageEntity entity = VillageEntities[i];
        if (entity.Upgrade == upgrade)
        {
          return entity;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns null without showing anything when nothing is selected or the selection has no
    /// ArrowPoint. Otherwise it returns TutorialController's coroutine for the entity's tutorial
    /// element.
    /// </summary>
    public Coroutine ShowSelectedEntity(TutorialActionRule rule, string textKey)
    {
      VillageEntity entity = SelectedEntity;
      if (entity == null)
      {
        Log.ErrorNullRef("Tutorial.VillageEntityPanel", "Cant show arrow at " + entity + " (" + rule.Entity + ")", null);
        return null;
      }

      if (entity.ArrowPoint == null)
      {
        Log.WarnNullRef("Tutorial.VillageEntityPanel", "ArrowPoint for " + entity, this);
        return null;
      }

      return TutorialController.ShowTutorial(entity.TutorialElement, null, rule, textKey);
    }
  }
}
