/*
 * Resolves a unit name to its UnitRule in Rules.Units and, through the player's upgrade level for
 * that name, to a UnitLevelRule; cost, recharge times and abilities are read from that level rule,
 * with a fallback when it is missing. The instance part gives the base service all unit rules and
 * the Unit upgrade type.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Unit rules and the level rules of the player's trolls; a troll's level is the level of the
    /// upgrade named after it.
    /// </summary>
    public class UnitService : AbstractEntityService<UnitService, UnitRule>
    {
        public static IEnumerable<UnitRule> SelectableTrolls
        {
            get { return Instance.Selectable; }
        }

        public static UnitRule GetRule(UpgradeRule upgradeRule)
        {
            return GetRule(upgradeRule.UpgradedEntityName);
        }

        public static UnitRule GetRule(string unitName)
        {
            // LevelRule accepts a null result here and then returns null.
            return Rules.Units.TryGetValue(unitName);
        }

        public static UnitLevelRule GetCurrentUnitLevelRule(string unitName)
        {
            // Reads the current upgrade level on every call, so results follow upgrades without
            // caching.
            return LevelRule(unitName, Singleton<Upgrades>.Instance.UpgradeLevel(unitName));
        }

        public static int GetCost(UpgradeRule rule)
        {
            return GetCost(rule.UpgradedEntityName);
        }

        public static int GetCost(string unitName)
        {
            UnitLevelRule rule = GetCurrentUnitLevelRule(unitName);
            // With no level rule, as for an unknown unit, the cost is 0.
            return rule != null ? rule.MojoCost : 0;
        }

        /// <summary>
        /// A missing rule gives 1, as for spells, so a recharge always takes some time.
        /// </summary>
        public static int GetRechargeTime(string unitName)
        {
            UnitLevelRule rule = GetCurrentUnitLevelRule(unitName);
            return rule != null ? rule.RechargeTime : 1;
        }

        public static int GetInitialRechargeTime(string unitName)
        {
            UnitLevelRule rule = GetCurrentUnitLevelRule(unitName);
            return rule != null ? rule.InitialRechargeTime : 0;
        }

        public static AbilityRule GetAbility(string unitName, string abilityName, int level)
        {
            UnitLevelRule rule = LevelRule(unitName, level);
            // Null when the unit has no levels, the level has no ability table, or the ability is
            // not in it.
            return rule != null && rule.Abilities != null ? rule.Abilities.TryGetValue(abilityName) : null;
        }

        public static UnitLevelRule LevelRule(UpgradeRule upgradeRule, int level)
        {
            return LevelRule(GetRule(upgradeRule), level);
        }

        public static UnitLevelRule LevelRule(string unitName, int level)
        {
            return LevelRule(GetRule(unitName), level);
        }

        /// <summary>
        /// Levels are 1-based and clamped to the unit's levels, so level 0 gives the first.
        /// </summary>
        private static UnitLevelRule LevelRule(UnitRule unit, int level)
        {
            if (unit == null || unit.Levels == null || unit.Levels.Count == 0)
            {
                return null;
            }

            // With 3 levels, level 0 or 1 gives index 0, level 2 gives index 1 and level 7 gives
            // index 2, the last.
            return unit.Levels[Mathf.Clamp(level - 1, 0, unit.Levels.Count - 1)];
        }

        public static int Sort(UnitRule x, UnitRule y)
        {
            return PlayerEntityService.SortOrder(x, y);
        }

        public override IEnumerable<UnitRule> All()
        {
            return Rules.Units.Values;
        }

        protected override UpgradeType Type()
        {
            return UpgradeType.Unit;
        }
    }
}
