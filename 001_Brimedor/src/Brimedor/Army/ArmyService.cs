/*
 * Resolves the player's saved army for the current stage and edits it. The level's army rule, or
 * the default army when the level has none, names a saved ArmyData entry in GameProgress. FindRule
 * turns a slot's stored entity name into an upgrade rule, and Select writes a rule into a slot.
 * Each write raises ArmySelectionChanged with the changed type and index so open screens can
 * refresh. The size helpers read slot limits from the level's army rule.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel;
using UnityEngine;

namespace Brimedor.Army 
{
    using Rules = TrollsModel.Rules;
    public class ArmyService : ServiceSingleton<ArmyService>
    {
        /// <summary>
        /// Raised once per changed slot; ArmySelection subscribes while it is open.
        /// </summary>
        public static event Action<Rules.UpgradeType, int> ArmySelectionChanged;

        // Gets the AttackSelection of current attack/battle
        public static Rules.ArmyRule FindCurrentArmyRule
        {
            get
            {
                if (!Stage.HasInstance()) 
                    return null;
              
                if (Stage.Instance.GeneratedLevel == null)
                    return null;
                
                var attack = Stage.Instance.GeneratedLevel.Army;
                return attack;
            }
        }

        public static ArmyData FindCurrentArmyData
        {
            get
            {
                if (!Stage.HasInstance()) 
                    return null;
              
                if (Stage.Instance.GeneratedLevel == null)
                    return null;

                var level = Stage.Instance.GeneratedLevel;
                var attack = level.Army ?? global::Rules.Army.Default;
                var selectionName = attack.Name;
                // Matches saved data by army name; when none exists the getter creates and stores
                // a new entry, so reading this property can change saved progress.
                var data = GameProgress.Instance.Armies.Find(army => army.Name.Equals(selectionName));
                if (data == null) 
                    data = GameProgress.Instance.AddArmy(attack);
                return data;
            }
        }

        // Selections are saved between app start, saving is done with the ArmySelectionRule's identifier as key
        // This identifier is a TextField in Excel and can only be changed by changing it in Excel and re-uploading
        // the RuleBook, thus it can be considered a static id
        public static Rules.UpgradeRule FindRule(Rules.UpgradeType entityType, int index)
        {
            var armyData = FindCurrentArmyData;
            if (armyData == null) 
                return null;

            var entityName = armyData.GetEntityName(index, entityType);
            // An empty name means the slot is unfilled, which is not logged; a name missing from
            // the rule book is logged and still returns null.
            if (string.IsNullOrEmpty(entityName)) 
                return null;

            var rule = global::Rules.Upgrades.TryGetValue(entityName);
            if (rule == null) 
                Log.ErrorNullRef("ArmyService", "EntityName=" + entityName);

            return rule;
        }

        public void Select(int slotIndex, Rules.UpgradeRule rule, Rules.UpgradeType type)
        {
            var selection = FindCurrentArmyData;
            var ruleIndex = selection.GetRuleIndex(rule);

            // Choosing the rule already in this slot changes nothing.
            if (slotIndex == ruleIndex)
                return;

            var list = GetSelection(selection, type);
            // If the rule sits in another slot, the two swap: units a, b, c with c chosen for slot
            // 0 give ruleIndex 2, slot 2 takes a and slot 0 takes c, ending c, b, a with events
            // for indexes 2 and 0. A rule not yet selected just overwrites the slot.
            if (ruleIndex >= 0)
            {
                var entity = list[slotIndex];
                list[ruleIndex] = entity;
                FireArmySelectionChanged(type, ruleIndex);
            }
            list[slotIndex] = rule.UpgradedEntityName;
            // Marks progress dirty so the new selection is saved.
            Singleton<GameProgress>.Instance.SetDirty();
            FireArmySelectionChanged(type, slotIndex);
        }

        private static List<string> GetSelection(ArmyData army, Rules.UpgradeType type)
        {
            switch (type)
            {
                case Rules.UpgradeType.Unit: return army.Units;
                case Rules.UpgradeType.Spell: return army.Spells;
                case Rules.UpgradeType.Ultimate: return army.Ultimates;
                // Unknown types fall back to the unit list.
                default: return army.Units;
            }
        }

        private void FireArmySelectionChanged(Rules.UpgradeType type, int index)
        {
            if (ArmySelectionChanged != null) 
                ArmySelectionChanged(type, index);
        }

        // Checks current attack to find out how many slots the level has for entityType
        public static int GetCurrentArmySize(Rules.UpgradeType entityType)
        {
            var army = FindCurrentArmyData;
            if (army == null)
                return 0;

            var attack = FindCurrentArmyRule;
            var maxArmySize = MaxArmySize(attack, entityType);
            var list = GetSelection(army, entityType);
            // Counts filled names capped by the level's limit, e.g. a, empty, b with a limit of 1
            // gives 1. A level without an army rule has limit 0, so the result is 0 even though
            // the data fell back to the default army.
            return list != null ? Mathf.Clamp(list.CountAll(entity => !string.IsNullOrEmpty(entity)), 0, maxArmySize) : 0;
        }

        // Gets the max possible number of slots for entityType. This is the maximum if all other slots are filled
        public static int GetMaxArmySize(Rules.UpgradeType entityType)
        {
            // Without a stage or generated level the limit is 0.
            var attack = Stage.HasInstance() && Stage.Instance.GeneratedLevel != null ? Stage.Instance.GeneratedLevel.Army : null;
            return MaxArmySize(attack, entityType);
        }

        private static int MaxArmySize(Rules.ArmyRule army, Rules.UpgradeType entityType)
        {
            if (army == null) 
                return 0;

            switch (entityType)
            {
                case Rules.UpgradeType.Unit: return army.MaxUnits;
                case Rules.UpgradeType.Spell: return army.MaxSpells;
                case Rules.UpgradeType.Ultimate: return army.MaxUltimates;
                default: return 0;
            }
        }

        public static void DebugReset()
        {
            // Wipes every saved army; the next FindCurrentArmyData read recreates the current one,
            // and an open selection screen is rebuilt at once.
            Singleton<GameProgress>.Instance.Data.Armies = new List<ArmyData>();
            Singleton<GameProgress>.Instance.SetDirty();
            if (ArmySelection.HasInstance())
                ArmySelection.Instance.UpdateLayout();
        }
    }
}
