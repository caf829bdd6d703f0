/*
 * Opening the dialog reads its context from the state stack, publishes the selected rule through
 * the static SelectedUpgrade, rebuilds the entry list and passes the matching entry to the scroll
 * callback; closing clears SelectedUpgrade. The entries list is the shared state: collecting
 * refreshes each entry in place, and tutorial actions find their entry in it by upgrade name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.StateMachine;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Lists the upgrades of one type (all of them, or only those already unlocked) as entries,
    /// from the context pushed with the screen's state. The context's rule is the selected upgrade;
    /// its entry is handed to the context's scroll callback.
    /// </summary>
    public class EntityUpgradePanel : StateDialogSingleton<EntityUpgradePanel>
    {
        /// <summary>
        /// Instantiated once per listed rule as a child of entryContent.
        /// </summary>
        [SerializeField]
        private GameObject entryPrefab;

        [SerializeField]
        private Transform entryContent;

        /// <summary>
        /// Rebuilt on every Open, in the order Rules.Upgrades.Values yields the matching rules.
        /// </summary>
        private readonly List<UpgradeEntry> entries = new List<UpgradeEntry>();

        /// <summary>
        /// Static, so other code can read the selection without the instance; null after Close or
        /// when the context names no rule.
        /// </summary>
        public static UpgradeRule SelectedUpgrade { get; private set; }

        protected override void Open()
        {
            base.Open();
            // A context of another type counts as missing.
            var context = FSMStack.GetContext(Scene.State) as EntityUpgradePanelContext;
            if (context == null)
            {
                Log.ErrorNullRef("EntityUpgradePanel", "EntityUpgradePanelContext", this);
                // Returning here leaves the previous entries and SelectedUpgrade untouched.
                return;
            }
            SelectedUpgrade = context.Rule;
            UpdateList(context);
            // The list is searched only after UpdateList, so the entry found is a new one; a null
            // rule matches nothing and no callback runs.
            var selected = entries.Find(entry => context.Rule != null && entry.UpgradeRule == context.Rule);
            if (selected != null && context.ScrollDone != null)
            {
                context.ScrollDone(selected);
            }
        }

        protected override void Close()
        {
            SelectedUpgrade = null;
            base.Close();
        }

        public void UpgradeCollectFinished(Upgrade upgrade)
        {
            // Entries are refreshed in place; which rules are listed stays as built in Open.
            entries.ForEach(entry => entry.UpdateExistingData());
        }

        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
            var entry = entries.Find(e => e.UpgradeRule.Name == action.Entity);
            // Back and close actions don't use the entry, so they are handled before a missing
            // entry counts as an error.
            switch (action.Id)
            {
                case ActionId.FocusBackButton:
                    ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey);
                    return;
                case ActionId.FocusCloseButton:
                case ActionId.ForceCloseButton:
                    ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey);
                    return;
            }
            if (entry == null)
            {
                Log.Error("Tutorial.EntityUpgradePanel", ErrorCode.TutorialMissingAction, tutorial.ToString(), this);
                return;
            }
            switch (action.Id)
            {
                case ActionId.CollectUpgrade:
                    entry.ShowTutorialAtCollectButton(action, tutorial.TextLocalizationKey);
                    break;
                case ActionId.HurryUpgrade:
                    entry.ShowTutorialAtSpeedupButton(action, tutorial.TextLocalizationKey);
                    break;
                case ActionId.StartUpgrade:
                    // A level 0 upgrade is started with its unlock button.
                    if (entry.Upgrade.Level > 0)
                    {
                        entry.ShowTutorialAtUpgradeButton(action, tutorial.TextLocalizationKey);
                    }
                    else
                    {
                        entry.ShowTutorialAtUnlockButton(action, tutorial.TextLocalizationKey);
                    }
                    break;
                // Any other action id has no target in this panel and is logged like a missing
                // entry.
                default:
                    Log.Error("Tutorial.EntityUpgradePanel", ErrorCode.TutorialMissingAction, tutorial.ToString(), this);
                    break;
            }
        }

        private void UpdateList(EntityUpgradePanelContext context)
        {
            foreach (var entry in entries)
            {
                // Each old entry is put back before its object is destroyed and the list cleared.
                entry.Put();
                Destroy(entry.GameObject);
            }
            entries.Clear();
            // Only rules of the context's type; for example, with ShowAll false a rule at level 0
            // is skipped and one at level 2 is listed.
            var rules = Rules.Upgrades.Values.Where(rule => rule.Type == context.Type && (context.ShowAll || Upgrades.Instance.UpgradeLevel(rule.Name) > 0));
            foreach (var rule in rules)
            {
                var entry = entryContent.InstantiateChild<UpgradeEntry>(entryPrefab);
                entry.UpgradeRule = rule;
                entries.Add(entry);
            }
        }

        /// <summary>
        /// Where the panel was opened from, the upgrade type listed, whether locked upgrades are
        /// listed, and the upgrade to select with its scroll callback.
        /// </summary>
        public class EntityUpgradePanelContext
        {
            /// <summary>
            /// Stores its arguments unchanged; nothing is checked, so rule and scrollDone may be
            /// null.
            /// </summary>
            public EntityUpgradePanelContext(LocationType location, UpgradeType type, bool showAll, UpgradeRule rule, bool scrollInsta, Action<UpgradeEntry> scrollDone)
            {
                Location = location;
                Type = type;
                ShowAll = showAll;
                Rule = rule;
                ScrollInsta = scrollInsta;
                ScrollDone = scrollDone;
            }

            public LocationType Location { get; private set; }

            public UpgradeType Type { get; private set; }

            public bool ShowAll { get; private set; }

            public UpgradeRule Rule { get; private set; }

            public bool ScrollInsta { get; private set; }

            public Action<UpgradeEntry> ScrollDone { get; private set; }
        }
    }
}
