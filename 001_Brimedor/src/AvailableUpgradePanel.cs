/*
 * Builds a scrolling list of upgrade-related entries and keeps it current while the dialog is
 * open. Open subscribes to rule changes and to the upgrade started, completed and collected
 * events, and Close removes those same subscriptions. Every notification rebuilds the whole list
 * through UpdateList. The panel also routes a chosen upgrade to the building service or the
 * player-entity service, depending on its rule type.
 */
using System;
using System.Collections.Generic;
using Brimedor;
using Brimedor.Village;
using Brimedor.StateMachine;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class AvailableUpgradePanel : StateDialogSingleton<AvailableUpgradePanel>
{
    [SerializeField]
    private Polyglot.LocalizedText title;
    
    [SerializeField]
    private GameObject entryPrefab;
    
    [SerializeField]
    private Transform entryContent;

    [SerializeField]
    private FSMState off;
    
    /// <summary>
    /// Holds only the in-progress and completed entries from the latest rebuild. CreateBuildings
    /// reads this list to skip building types that already have such an entry.
    /// </summary>
    private List<AvailableUpgradeEntry> entries = new List<AvailableUpgradeEntry>();
    
    protected override void Initialize()
    {
        base.Initialize();

        title.Key = "CURRENT_UPGRADE_TITLE";
    }
    
    protected override void Open()
    {
        base.Open();
        
        // Each subscription made here must be removed in Close, or a later Open would add a second
        // handler.
        Rules.AddRulesChangedListener(UpdateList, true);

        Upgrades.UpgradeCompleted += OnUpgradeChanged;
        Upgrades.UpgradeStarted += OnUpgradeChanged;
        Upgrades.UpgradeCollected += OnUpgradeChanged;
    }

    /// <summary>
    /// All three upgrade events share this handler. It ignores which upgrade changed and rebuilds
    /// everything.
    /// </summary>
    private void OnUpgradeChanged(Upgrade upgrade)
    {
        UpdateList();
    }

    protected override void Close()
    {
        Rules.DeregisterRulesChangedListener(UpdateList);
        
        Upgrades.UpgradeCompleted -= OnUpgradeChanged;
        Upgrades.UpgradeStarted -= OnUpgradeChanged;
        Upgrades.UpgradeCollected -= OnUpgradeChanged;
        
        base.Close();
    }

    /// <summary>
    /// Returns without touching the list when no Upgrades instance exists yet.
    /// </summary>
    private void UpdateList()
    {
        if(!Upgrades.HasInstance())
            return;
        
        // Destroys every existing child of the content and then refills it.
        for (int i = entryContent.childCount - 1; i >= 0 ; i--)
        {
            Transform child = entryContent.GetChild(i);
            Destroy(child.gameObject);
        }
        
        entries.Clear();
        
        // The order sets the visual order: in-progress entries, then free worker slots, then
        // buildings, then the hire-worker entry last. CreateInProgress must run before
        // CreateBuildings, because only it fills the entries list that CreateBuildings checks.
        CreateInProgress();
        CreateAvailableWorkers();
        CreateBuildings();
        CreateHireWorker();
    }

    /// <summary>
    /// Adds one entry for each village entity that has an upgrade name, a found upgrade with level
    /// above zero and an UpgradeType other than None. It skips any type already covered by an
    /// in-progress or completed entry.
    /// </summary>
    private void CreateBuildings()
    {
        RuleDictionary<VillageEntityRule> rules = Rules.VillageEntities;
        foreach (KeyValuePair<string, VillageEntityRule> kvp in rules)
        {
            VillageEntityRule rule = kvp.Value;
            if(string.IsNullOrEmpty(rule.UpgradeName))
                continue;

            Upgrade upgrade = Upgrades.Instance.Upgrade(rule.UpgradeName);
            if(upgrade == null)
                continue;
            
            if (upgrade.Level <= 0)
            {
                // Building has not been built yet         
                continue;
            }
            
            if(rule.UpgradeType == UpgradeType.None)
                continue;
            
            bool anyMatching = entries.FindAny(upgradeEntry => rule.IsAnyUpgradeType(upgradeEntry.Type));
            if(anyMatching)
                continue;
            
            AvailableUpgradeEntry entry = PoolService.Get<AvailableUpgradeEntry>(entryPrefab, entryContent);
            entry.UpdateBuilding(rule.UpgradeType);
        }
    }

    private void CreateInProgress()
    {
        IEnumerable<Upgrade> upgrades = Upgrades.Instance.InProgressOrCompletedUpgrades;

        foreach (Upgrade inProgress in upgrades)
        {
            AvailableUpgradeEntry entry = PoolService.Get<AvailableUpgradeEntry>(entryPrefab, entryContent);
            
            if(inProgress.Completed)
                entry.UpdateCompleted(inProgress);
            else
                entry.UpdateInProgress(inProgress);
            
            entries.Add(entry);
        }
    }

    /// <summary>
    /// Adds one placeholder entry per available building worker. A count of zero adds none.
    /// </summary>
    private void CreateAvailableWorkers()
    {
        int availableWorkers = Upgrades.Instance.AvailableWorkers(UpgradeType.Building);
        for (int i = 0; i < availableWorkers; i++)
        {
            AvailableUpgradeEntry entry = PoolService.Get<AvailableUpgradeEntry>(entryPrefab, entryContent);
            entry.UpdateWorker();
        }
    }

    private void CreateHireWorker()
    {
        AvailableUpgradeEntry entry = PoolService.Get<AvailableUpgradeEntry>(entryPrefab, entryContent);
        entry.UpdateHireWorker();
    }

    /// <summary>
    /// Switches the state machine to the off state first, and only then dispatches the selection.
    /// </summary>
    public void SelectAndCollect(Upgrade upgrade)
    {
        FSMService.Go(off);
        SelectAndCollect(this, upgrade);
    }
    
    public static void SelectAndCollect(MonoBehaviour instance, Upgrade upgrade)
    {
        // A rule of type Building goes to BuildingService, and every other type goes to
        // PlayerEntityService.
        UpgradeRule rule = Upgrades.UpgradeRule(upgrade);
        switch (rule.Type)
        {
            case UpgradeType.Building:
                BuildingService.SelectAndCollectBuilding(instance, upgrade);
            break;
            default:
                PlayerEntityService.SelectAndCollectPlayerEntity(instance, upgrade);
            break;                
        }
    }

    /// <summary>
    /// Does nothing when no random upgradable entity of that type is found.
    /// </summary>
    public void SelectRandomUpgradableEntityOfType(UpgradeType upgradeType)
    {
        Upgrade upgrade = PlayerEntityService.RandomUpgradableEntityOfType(upgradeType);
        if(upgrade != null)
        {
            UpgradeRule rule = Upgrades.UpgradeRule(upgrade);
            switch (rule.Type)
            {
                case UpgradeType.Building:
                    BuildingService.SelectBuildingAndOpenUpgrade(this, rule, upgrade.Level);
                break;
                default:
                    PlayerEntityService.SelectPlayerEntity(this, rule);                    
                break;                
            }
        }
    }

    public void LoadWorkerShop()
    {
        SceneService.LoadWorkerShop(this);
    }
}
