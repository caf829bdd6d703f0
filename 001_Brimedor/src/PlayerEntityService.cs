/*
 * Helpers shared by every placeable entity kind (units, spells, buildings and ultimates), plus a
 * small SpawnTime record. Most methods switch on UpgradeRule.Type and forward to the matching
 * per-kind service singleton or static helper. Ultimates go to SpellService for sort order, cost
 * and level lookups, but to UltimateService for existence and selectability. The filter chain
 * starts at AllOfType, which reads Rules.Upgrades; Unlocked and Selectable narrow it further using
 * the Upgrades singleton. The navigation helpers map a type to a screen and ask SceneService to
 * load it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Pairs an enemy rule with a level fixed at construction; Time and Lane are set afterwards by
/// whoever schedules the spawn.
/// </summary>
public class SpawnTime
{
    public SpawnTime(UnitRule enemyRule, int level)
    {
        EnemyRule = enemyRule;
        Level = level;
    }

    public float Time { get; set; }

    //From what direction will this unit spawn (-1 or 1)
    public int Lane { get; set; }

    public int Level { get; set; }

    /// <summary>
    /// The private setter means only the constructor assigns the enemy rule.
    /// </summary>
    public UnitRule EnemyRule { get; private set; }
}

/// <summary>
/// This class is purely just a helper class for all placable entities in the game
/// </summary>
public static class PlayerEntityService
{
    public static IEnumerable<UpgradeRule> AllOfType(UpgradeType flag)
    {
        // Treats flag as a bit mask: a rule is kept when its Type shares any bit with flag, so
        // combined flags return the union. Null rules and ComingSoon rules are dropped. The query
        // is deferred and re-reads Rules.Upgrades each time it is enumerated.
        return Rules.Upgrades.Values.Where(rule => rule != null && (rule.Type & flag) != 0 && !rule.ComingSoon);
    }

    public static int Count(UpgradeType flag)
    {
        // Enumerates the full filtered query on every call; nothing is cached.
        return AllOfType(flag).Count();
    }

    /// <summary>
    /// Returns all the unlocked entities in our roster, not necessarily selectable
    /// Everything returned must satisfy two conditions:
    /// 1) rule.Type contains the flag
    /// 2) it has to be unlocked
    /// </summary>
    public static IEnumerable<UpgradeRule> Unlocked(UpgradeType flag)
    {
        return AllOfType(flag).Where(rule => Singleton<Upgrades>.Instance.IsUnlocked(rule));
    }

    public static int CountUnlocked(UpgradeType flag)
    {
        return Unlocked(flag).Count();
    }

    public static IEnumerable<UpgradeRule> Selectable(UpgradeType flag)
    {
        // A rule must be both unlocked and accepted by its kind's service; types outside the four
        // handled kinds fail IsSelectable.
        return AllOfType(flag).Where(rule => Singleton<Upgrades>.Instance.IsUnlocked(rule) && IsSelectable(rule));
    }

    public static bool ExistAsRule(UpgradeRule rule)
    {
        // This matches Type exactly, not as a bit mask, so a rule whose Type combines several
        // flags falls to the default and returns false.
        switch (rule.Type)
        {
            case UpgradeType.Unit:
                return Singleton<UnitService>.Instance.Exists(rule.UpgradedEntityName);
            case UpgradeType.Ultimate:
                return Singleton<UltimateService>.Instance.Exists(rule.UpgradedEntityName);
            case UpgradeType.Spell:
                return Singleton<SpellService>.Instance.Exists(rule.UpgradedEntityName);
            case UpgradeType.Building:
                return Singleton<BuildingService>.Instance.Exists(rule.UpgradedEntityName);
            default:
                return false;
        }
    }

    public static bool IsSelectable(UpgradeRule upgradeRule)
    {
        switch (upgradeRule.Type)
        {
            case UpgradeType.Unit:
                return Singleton<UnitService>.Instance.IsSelectable(upgradeRule);
            case UpgradeType.Spell:
                return Singleton<SpellService>.Instance.IsSelectable(upgradeRule);
            case UpgradeType.Building:
                return Singleton<BuildingService>.Instance.IsSelectable(upgradeRule);
            case UpgradeType.Ultimate:
                return Singleton<UltimateService>.Instance.IsSelectable(upgradeRule);
            default:
                return false;
        }
    }

    public static void SelectAndCollectPlayerEntity(MonoBehaviour behaviour, Upgrade upgrade)
    {
        // Resolves the upgrade's rule first, because both the target screen and the type passed to
        // SceneService come from rule.Type.
        var rule = Upgrades.UpgradeRule(upgrade);
        var type = Location(rule.Type);

        SceneService.LoadEntityUpgrade(behaviour, type, rule.Type, true, rule);
    }

    public static LocationType Location(UpgradeType type)
    {
        // Ultimates share the spells screen; any other value, including None or combined flags,
        // falls back to Deck.
        switch (type)
        {
            case UpgradeType.Unit:
                return LocationType.UnitsScreen;
            case UpgradeType.Spell:
                return LocationType.SpellsScreen;
            case UpgradeType.Building:
                return LocationType.BuildingsScreen;
            case UpgradeType.Ultimate:
                return LocationType.SpellsScreen;
        }
        return LocationType.Deck;
    }

    public static void SelectPlayerEntity(MonoBehaviour behaviour, UpgradeRule rule)
    {
        SceneService.LoadEntityUpgrade(behaviour, Location(rule.Type), rule.Type, true, rule);
    }

    public static Upgrade RandomUpgradableEntityOfType(UpgradeType upgradeType)
    {
        var upgradeDatas = new List<Upgrade>();
        // Each kind contributes its upgradeable upgrades when its bit is set in upgradeType, and
        // None counts as every kind. For example, Unit|Spell gathers unit and spell upgrades,
        // while None gathers all four kinds.
        if ((((int)UpgradeType.Unit) & ((int)upgradeType)) != 0 || upgradeType == UpgradeType.None)
        {
            upgradeDatas.AddRange(Singleton<UnitService>.Instance.UpgradeableUpgrades);
        }
        if ((((int)UpgradeType.Spell) & ((int)upgradeType)) != 0 || upgradeType == UpgradeType.None)
        {
            upgradeDatas.AddRange(Singleton<SpellService>.Instance.UpgradeableUpgrades);
        }
        if ((((int)UpgradeType.Building) & ((int)upgradeType)) != 0 || upgradeType == UpgradeType.None)
        {
            upgradeDatas.AddRange(Singleton<BuildingService>.Instance.UpgradeableUpgrades);
        }
        if ((((int)UpgradeType.Ultimate) & ((int)upgradeType)) != 0 || upgradeType == UpgradeType.None)
        {
            upgradeDatas.AddRange(Singleton<UltimateService>.Instance.UpgradeableUpgrades);
        }
        // Returns null only when no service supplied any upgrade.
        if (upgradeDatas.Count > 0)
        {
            // Upgrades already Started are removed before one is picked at random.
            upgradeDatas.RemoveAll(delegate(Upgrade data) { return data.Started; });
            return upgradeDatas.Random<Upgrade>();
        }
        return null;
    }

    public static ISortOrder SortableEntity(UpgradeRule upgradeRule)
    {
        switch (upgradeRule.Type)
        {
            case UpgradeType.Unit:
                return UnitService.GetRule(upgradeRule);
            case UpgradeType.Spell:
                return SpellService.GetRule(upgradeRule);
            case UpgradeType.Building:
                return BuildingService.GetRule(upgradeRule);
            case UpgradeType.Ultimate:
                // Ultimate rules are looked up among the spell rules through SpellService.
                return SpellService.GetRule(upgradeRule);
            default:
                return null;
        }
    }

    public static int PrefabLevel(UpgradeRule upgrade, int upgradeDataLevel)
    {
        // Only buildings have a prefab level, looked up by the rule's Name. Every other type, or a
        // building with no level rule, gives 0.
        if (upgrade.Type == UpgradeType.Building)
        {
            var rule = BuildingService.LevelRule(upgrade.Name, upgradeDataLevel);
            return rule == null ? 0 : rule.PrefabLevel;
        }
        return 0;
    }

    public static int SortOrder(ISortOrder x, ISortOrder y)
    {
        // Nulls sort last: a null x gives 1 even when y is also null, and a null y with a non-null
        // x gives -1.
        if (x == null)
            return 1;

        if (y == null)
            return -1;

        return x.SortOrder.CompareTo(y.SortOrder);
    }

    public static int GetCost(UpgradeRule rule)
    {
        // Buildings and any other unlisted type cost 0 here; ultimates are priced through
        // SpellService.
        switch (rule.Type)
        {
            case UpgradeType.Unit:
                return UnitService.GetCost(rule);
            case UpgradeType.Spell:
                return SpellService.GetCost(rule);
            case UpgradeType.Ultimate:
                return SpellService.GetCost(rule);
            default:
                return 0;
        }
    }

    public static ILevelUpgradeRule GetLevelRule(UpgradeRule upgrade, int level)
    {
        // Returns the matching service's level rule as the shared interface; ultimates resolve
        // through SpellService, and unknown types give null.
        switch (upgrade.Type)
        {
            case UpgradeType.Unit:
                return UnitService.LevelRule(upgrade, level);
            case UpgradeType.Spell:
                return SpellService.LevelRule(upgrade, level);
            case UpgradeType.Building:
                return BuildingService.LevelRule(upgrade, level);
            case UpgradeType.Ultimate:
                return SpellService.LevelRule(upgrade, level);
            default:
                return null;
        }
    }
}
