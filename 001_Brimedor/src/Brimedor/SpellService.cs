/*
 * Looks up spell rules by name and works out which per-level entry applies to a spell, either for
 * the player's current upgrade level or for a level the caller gives. GetCurrentSpellLevelRule
 * reads the level from the Upgrades singleton, finds the spell in Rules.Spells and clamps the
 * one-based level into the spell's Levels list. The cost, recharge and icon helpers build on these
 * lookups and fall back to fixed defaults when a lookup comes back null. The LevelRule overloads
 * all funnel into the SpellRule overload, which uses the same clamping.
 */
using System.Collections.Generic;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class SpellService : AbstractEntityService<SpellService, SpellRule>
    {
        /// <summary>
        /// Static readonly fields: one instance of each, placed at Vector2.zero and shared by every
        /// caller; readonly fixes the reference, not the objects' contents.
        /// </summary>
        public static readonly SpellEffectSource Source = new SpellEffectSource(Vector2.zero);
        public static readonly PositionEffectTarget Target = new PositionEffectTarget(Vector2.zero);

        public static SpellLevelRule GetCurrentSpellLevelRule(string spellName)
        {
            // Each failed lookup below logs a warning and returns null, so callers must handle a
            // null level rule.
            Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(spellName);
            if (upgrade == null)
            {
                Log.WarnNullRef("Rules", "Upgrade '" + spellName + "' not found in upgrade rules.");
                return null;
            }

            int level = upgrade.Level;
            SpellRule spellRule = Rules.Spells.TryGetValue(spellName);
            if (spellRule == null)
            {
                Log.WarnNullRef("Rules", "Spell '" + spellName + "' not found in spell rules.");
                return null;
            }

            if (spellRule.Levels == null || spellRule.Levels.Count == 0)
            {
                Log.WarnNullRef("Rules", "Spell '" + spellName + "' has no Levels in spell rules.");
                return null;
            }

            // Upgrade levels are one-based, so level 1 maps to index 0. For example, with 3
            // levels, level 5 gives 4, clamped to 2, and level 0 gives -1, clamped to 0.
            int levelClamped = Mathf.Clamp(level - 1, 0, spellRule.Levels.Count - 1);

            return spellRule.Levels[levelClamped];
        }

        public int GemCost(string spellName)
        {
            SpellLevelRule rule = GetCurrentSpellLevelRule(spellName);
            // A spell with no resolvable level rule costs 0 gems.
            return rule != null ? rule.GemCost : 0;
        }

        public static SpellRule GetRule(UpgradeRule upgradeRule)
        {
            return GetRule(upgradeRule.UpgradedEntityName);
        }

        public static SpellRule GetRule(string spellName)
        {
            return Rules.Spells.TryGetValue(spellName);
        }

        public static int GetRechargeTime(string spellName)
        {
            SpellLevelRule rule = GetCurrentSpellLevelRule(spellName);
            // The fallback here is 1, not 0, when no level rule is found.
            return rule != null ? rule.RechargeTime : 1;
        }

        public static int GetInitialRechargeTime(string spellName)
        {
            SpellLevelRule rule = GetCurrentSpellLevelRule(spellName);
            return rule != null ? rule.InitialRechargeTime : 0;
        }

        public static int GetCost(UpgradeRule rule)
        {
            // Same result as GemCost, but static, and it takes the spell name from the upgrade
            // rule's UpgradedEntityName.
            SpellLevelRule currentSpellLevelRule = GetCurrentSpellLevelRule(rule.UpgradedEntityName);
            if (currentSpellLevelRule == null)
            {
                return 0;
            }
            return currentSpellLevelRule.GemCost;
        }

        public static string GetIconName(UpgradeRule rule)
        {
            SpellRule spellRule = GetRule(rule.UpgradedEntityName);
            // Gives an empty string instead of null when the spell is not in Rules.Spells.
            return spellRule != null ? spellRule.IconName : string.Empty;
        }

        public override IEnumerable<SpellRule> All()
        {
            return Rules.Spells.Values;
        }

        protected override UpgradeType Type()
        {
            return UpgradeType.Spell;
        }


        public static int Sort(SpellRule x, SpellRule y)
        {
            // Orders by each rule's SortOrder; a null rule sorts after a non-null one.
            return PlayerEntityService.SortOrder(x, y);
        }

        public static SpellLevelRule LevelRule(Upgrade upgrade)
        {
            return LevelRule(upgrade.Rule, upgrade.Level);
        }

        public static SpellLevelRule LevelRule(UpgradeRule upgradeRule, int level)
        {
            SpellRule spell = GetRule(upgradeRule);
            return LevelRule(spell, level);
        }

        public static SpellLevelRule LevelRule(string spellName, int level)
        {
            SpellRule spell = GetRule(spellName);
            return LevelRule(spell, level);
        }

        public static SpellLevelRule LevelRule(SpellRule spell, int level)
        {
			// Unlike GetCurrentSpellLevelRule, a missing spell returns null here without logging a
			// warning.
			if(spell == null)
			{
				return null;
			}

            if (spell.Levels.Count == 0)
            {
                return null;
            }

            // Same one-based to zero-based clamping as in GetCurrentSpellLevelRule, so
            // out-of-range levels snap to the first or last entry.
            int levelZeroBased = (level - 1);

            int clamped = Mathf.Clamp(levelZeroBased, 0, spell.Levels.Count - 1);

            return spell.Levels[clamped];

        }
    }
}
