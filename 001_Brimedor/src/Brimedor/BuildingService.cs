/*
 * Resolves building rules and per-level building rules from upgrade data, and runs scene jumps
 * that select or collect a building in the village. Most lookups chain together: an upgrade name
 * gives an Upgrade, its UpgradeRule's UpgradedEntityName keys into Rules.Buildings, and the
 * upgrade's level indexes that building's Levels list. Harvest timing builds on this chain, using
 * a level rule's capacity and production rate to predict when each currency mine fills. Missing
 * data is mostly logged and turned into null, 0 or DateTime.MaxValue, so callers have to handle
 * those results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Village;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Static helpers do most of the work; All and Type override the base service's members for
    /// buildings.
    /// </summary>
    public class BuildingService : AbstractEntityService<BuildingService, BuildingRule>
    {
        private static bool BuildingLevelRuleExist(BuildingRule buildingRule)
        {
            BuildingLevelRule buildingLevelRule = GetCurrentBuildingLevelRule(buildingRule.Name);
            return buildingLevelRule != null;
        }

        public static bool BuildingLevelRuleExist(UpgradeRule upgradeRule)
        {
            BuildingLevelRule buildingLevelRule = GetCurrentBuildingLevelRule(upgradeRule.UpgradedEntityName);
            return buildingLevelRule != null;
        }

        /// <summary>
        /// Looks up the player's upgrade and the building rule under the same string, so a level
        /// rule is found only when that name keys both the upgrades and Rules.Buildings.
        /// </summary>
        private static BuildingLevelRule GetCurrentBuildingLevelRule(string buildingName)
        {
            Upgrade upgrade  = Singleton<Upgrades>.Instance.Upgrade(buildingName);
            BuildingRule rule = Rules.Buildings.TryGetValue(buildingName);
            return GetCurrentBuildingLevelRule(rule, upgrade);
        }

        /// <summary>
        /// Picks the currency mine among the current upgrades whose storage fills soonest. Equal
        /// times are skipped, so a tie keeps the earlier candidate. It returns false with upgrade
        /// still null when there are no mines or none of them produces anything, because their fill
        /// time stays DateTime.MaxValue.
        /// </summary>
        public static bool FindNextBuildingToFill(
            out Upgrade upgrade,
            out DateTime filledTime)
        {
            upgrade = null;
            filledTime = DateTime.MaxValue;

            foreach (Upgrade candidate in
                Upgrades.CurrentUpgrades.Where(Singleton<Harvest>.Instance.IsCurrencyMine))
            {
                DateTime candidateFilledTime = CurrencyFilledUtcTime(candidate);

                if (candidateFilledTime >= filledTime) {
                    continue;
                }
                filledTime = candidateFilledTime;
                upgrade = candidate;
            }
            return filledTime < DateTime.MaxValue;
        }

        public static DateTime CurrencyFilledUtcTime(Upgrade upgrade)
        {
            // A missing level rule or a rate of zero or less means the mine never fills, reported
            // as DateTime.MaxValue.
            BuildingLevelRule rule = LevelRule(upgrade);

            if (rule == null || rule.CurrencyPerSecond <= 0f) {
                return DateTime.MaxValue;
            }

            // Fill time is the last harvest plus the seconds needed to produce the rest of the
            // capacity. The int is divided by a float, so the seconds keep their fraction. For
            // example, capacity 100, amount 40 and 0.5 per second give 60 / 0.5 = 120 seconds
            // after HarvestedAt. An amount at or above capacity gives a time at or before
            // HarvestedAt.
            int amountToMax = rule.CurrencyCapacity - upgrade.CurrencyAmount;

            return upgrade.HarvestedAt.AddSeconds(amountToMax / rule.CurrencyPerSecond);
        }

        public static BuildingLevelRule GetCurrentBuildingLevelRule(BuildingRule building, Upgrade upgrade)
        {
            if (building == null)
            {
                Log.WarnNullRef("Rules", "Building", null);
                return null;
            }

            if (upgrade == null)
            {
                Log.WarnNullRef("Rules", "Upgrade '" + building.Name + "' not found in upgrade rules.");
                return null;
            }

            int level = upgrade.Level;

            if (building.Levels == null || building.Levels.Count == 0)
            {
                Log.WarnNullRef("Rules", "Building '" + building.Name + "' has no Levels in Building rules.");
                return null;
            }

            // The level is clamped into the list: with three levels, level 0 gives Levels[0] and
            // level 5 gives Levels[2]. Unlike LevelRule(BuildingRule, int), a level below 1 still
            // returns the first entry rather than null.
            int index = Mathf.Clamp(level - 1, 0, building.Levels.Count - 1);
            return building.Levels[index];
        }

        private static bool IsBuilding(UpgradeRule rule)
        {
            return rule != null && rule.Type == UpgradeType.Building;
        }

        private static bool IsBuilding(Upgrade upgrade)
        {
            var upgradeRule = Rules.Upgrades.TryGetValue(upgrade.UpgradeName);
            return upgradeRule.Type == UpgradeType.Building;
        }

        /// <summary>
        /// Returns a name only for upgrades of Building type; other types give null with no log
        /// entry, while a null upgrade or an unknown rule is logged as an error.
        /// </summary>
        public static string BuildingName(Upgrade upgrade)
        {
            if (upgrade == null)
            {
                Log.ErrorNullRef("BuildingService", "UpgradeData");
                return null;
            }

            UpgradeRule upgradeRule = Upgrades.UpgradeRule(upgrade);

            if (upgradeRule == null) {
                Log.ErrorNullRef("BuildingService", "upgradeRule. Could not find UpgradeRule with name=" + upgrade.UpgradeName);
                return null;
            }

            if (upgradeRule.Type != UpgradeType.Building) {
                return null;
            }

            string buildingName = upgradeRule.UpgradedEntityName;
            return buildingName;
        }

        public static BuildingRule GetRule(UpgradeRule upgradeRule)
        {
            string buildingName = upgradeRule.UpgradedEntityName;
            if (string.IsNullOrEmpty(buildingName)) {
                Log.ErrorNullRef("BuildingService", "buildingname for " + upgradeRule.Name);
                return null;
            }

            return Rules.Buildings.TryGetValue(buildingName);
        }

        public static VillageEntityRule GetVillageEntityRule(UpgradeRule upgradeRule)
        {
            string upgradeName = upgradeRule.Name;
            if (string.IsNullOrEmpty(upgradeName)) {
                Log.ErrorNullRef("BuildingService", "villageEntity for " + upgradeRule);
                return null;
            }
            // Matches on each entry's Name, not its dictionary key, scanning every village entity;
            // the first match in enumeration order wins, and null means none matched.
            foreach (KeyValuePair<string, VillageEntityRule> villageEntityRule in Rules.VillageEntities) {
                if (villageEntityRule.Value.Name == upgradeName) {
                    return villageEntityRule.Value;
                }
            }
            return null;
        }

        public BuildingRule CurrentBuildingRule(string upgradeName)
        {
            Upgrade upgrade  = Singleton<Upgrades>.Instance.Upgrade(upgradeName);
            if (upgrade == null)
            {
                Log.ErrorNullRef("BuildingService", "upgrade", this);
                return null;
            }

            // A non-building upgrade comes back from BuildingName as a silent null, so here it
            // reaches the empty-name check and is logged as an error.
            string buildingName = BuildingName(upgrade);
            if (string.IsNullOrEmpty(buildingName))
            {
                Log.ErrorNullRef("BuildingService", "buildingname for " + upgradeName, this);
                return null;
            }

            return Rules.Buildings.TryGetValue(buildingName);
        }

        /// <summary>
        /// The LevelRule overloads form a chain: upgrade name, then Upgrade, then UpgradeRule and
        /// level, then BuildingRule and level, where the index is finally taken.
        /// </summary>
        public static BuildingLevelRule LevelRule(string upgradeName)
        {
            return LevelRule(Singleton<Upgrades>.Instance.Upgrade(upgradeName));
        }

        public static BuildingLevelRule LevelRule(Upgrade upgrade)
        {
            if (upgrade == null) {
                Log.ErrorNullRef("BuildingService", "upgrade");
                return null;
            }

            // Non-building upgrades return null without logging, which lets
            // CurrentBuildingLevelRules drop them quietly.
            if (upgrade.Type != UpgradeType.Building)
            {
                return null;
            }

            return LevelRule(upgrade.Rule, upgrade.Level);
        }

        public static BuildingLevelRule LevelRule(UpgradeRule upgradeRule, int level)
        {
            BuildingRule buildingRule = GetRule(upgradeRule);
            if (buildingRule == null) {
                Log.WarnNullRef("BuildingService", "buildingRule for upgradeRule: " + upgradeRule.Name + " (" + upgradeRule.UpgradedEntityName + ")");
                return null;
            }

            return LevelRule(buildingRule, level);
        }

        public static BuildingLevelRule LevelRule(string buildingName, int level)
        {
            var buildingRule = Rules.Buildings.TryGetValue(buildingName);
            return LevelRule(buildingRule, level);
        }

        public static BuildingLevelRule LevelRule(BuildingRule buildingRule, int level)
        {
            if (buildingRule == null)
            {
                Log.WarnNullRef("BuildingService", "BuildingRule");
                return null;
            }

            if (buildingRule.Levels == null) {
                Log.WarnNullRef("BuildingService", "BuildingRule.Levels for " + buildingRule.Name);
                return null;
            }

            // Levels are 1-based. A level past the end is clamped to the last entry: with three
            // levels, level 7 gives Levels[2]. A level of 0 or less, or an empty Levels list,
            // gives null.
            int index = level - 1;

            if (index >= buildingRule.Levels.Count) {
                index = buildingRule.Levels.Count - 1;
            }

            if (index < 0)
            {
                return null;
            }

            return buildingRule.Levels[index];
        }

        public int MaxBuildingLevel(string buildingName)
        {
            if (string.IsNullOrEmpty(buildingName))
            {
                return 0;
            }

            var building = Rules.Buildings.TryGetValue(buildingName);

            if (building == null)
            {
                return 0;
            }

            // The highest level equals the Levels count, since LevelRule indexes level - 1; an
            // empty name or an unknown building gives 0.
            return building.Levels.Count;
        }

        public List<BuildingLevelRule> CurrentBuildingLevelRules
        {
            get
            {
                List<Upgrade> upgrades = Upgrades.CurrentUpgrades;

                // Maps every current upgrade through LevelRule(Upgrade) and drops the nulls, which
                // come from non-building upgrades and from buildings whose rules can't be
                // resolved. A new list is built on each read.
                IEnumerable<BuildingLevelRule> rules = upgrades.Select(LevelRule);
                IEnumerable<BuildingLevelRule> nonNullRules = rules.Where(
                    buildingLevelRule => buildingLevelRule != null);

                return nonNullRules.ToList();
            }
        }

        public int MojoAtLevelStart
        {
            // Each rule's MojoAtLevelStart is cast to int before FindSum combines them, so
            // fractions are dropped per building rather than on the total.
            get { return CurrentBuildingLevelRules.FindSum(rule => (int)rule.MojoAtLevelStart); }
        }

        public static void SelectAndCollectBuilding(MonoBehaviour instance, Upgrade upgrade)
        {
            // Selection happens only in the callback that SceneService runs once the village is
            // loaded.
            SceneService.LoadVillage(instance, null, () => SelectAndCollectBuilding(upgrade));
        }

        private static void SelectAndCollectBuilding(Upgrade upgrade)
        {
            // The scroll handler is assigned before SelectUpgrade runs, so any scroll that the
            // selection starts already reaches it.
            Singleton<VillageCameraPanel>.Instance.EntityScrolledTo = OnScrolledToCollectUpgrade;
            Singleton<VillageEntityPanel>.Instance.SelectUpgrade(upgrade);
        }

        private static void OnScrolledToCollectUpgrade(VillageEntity villageEntity)
        {
            Singleton<Upgrades>.Instance.CollectUpgrade(villageEntity.Upgrade);
            // Clearing the handler after collecting keeps later scrolls from collecting again.
            Singleton<VillageCameraPanel>.Instance.EntityScrolledTo = null;
        }

        public static void SelectBuildingAndOpenUpgrade(
            MonoBehaviour behaviour, UpgradeRule rule, int level)
        {
            SceneService.LoadUpgrade(behaviour, rule, level);
        }

        public static void SelectBuilding(MonoBehaviour behaviour, UpgradeRule rule)
        {
            // Unlike SelectAndCollectBuilding, this selects by rule and collects nothing.
            SceneService.LoadVillage(behaviour, null, () => Singleton<VillageEntityPanel>.Instance.SelectUpgrade(rule));
        }

        public override IEnumerable<BuildingRule> All()
        {
            return Rules.Buildings.Values;
        }

        protected override UpgradeType Type() { return UpgradeType.Building; }
    }
}
