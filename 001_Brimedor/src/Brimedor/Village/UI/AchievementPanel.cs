/*
 * Singleton dialog that lists the current achievements as sorted, pooled entries and rebuilds the
 * list whenever rules change while it is open. Opening subscribes to rule changes and collection
 * events, and closing removes both. Tutorial actions point at the back button, the close button or
 * a specific entry's collect button. ReadyToUse turns true once the hint is set up, and for the
 * collect hint only after the entry has been scrolled to. Collecting plays a harvest effect
 * between the two content layers and finishes a collect-reward tutorial step if one is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class AchievementPanel : StateDialogSingleton<AchievementPanel>
    {
        [SerializeField] private Transform behindContent;
        [SerializeField] private Transform infrontContent;

        [SerializeField] private Transform entryContent;
        [SerializeField] private GameObject entryPrefab;

        [SerializeField] private Polyglot.LocalizedText screenTitle;
        [SerializeField] private ScrollRect scroll;
        [SerializeField] private RectTransform contentPanel;
        [SerializeField] private float scrollTime = 0.5f;
        [SerializeField] private AnimationCurve scrollTween;
        /// <summary>
        /// Checked by the scroll loop to end a scroll early.
        /// </summary>
        private bool stopScrolling;

        private readonly List<AchievementEntry> entries = new List<AchievementEntry>();
        public bool ReadyToUse { get; set; }

        protected override void Initialize()
        {
            base.Initialize();

            //Text
            screenTitle.Key = "ACHIEVEMENT_TITLE";
        }

        protected override void Open()
        {
            // Cleared on each open; only DoAction and the collect-button coroutine set it again.
            ReadyToUse = false;
            Rules.AddRulesChangedListener(UpdateList, false);
            // Removing the handler first keeps a reopened panel from holding it twice.
            Achievements.AchievementCollected -= OnAchievementCollected;
            Achievements.AchievementCollected += OnAchievementCollected;
            base.Open();
            UpdateList();
        }

        public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TrollsModel.TutorialRules.TutorialActionRule action)
        {
            switch (action.Id)
            {
                case TrollsModel.TutorialRules.ActionId.FocusBackButton:
                    ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey);
                    ReadyToUse = true;
                    break;
                case TrollsModel.TutorialRules.ActionId.FocusCloseButton:
                    ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey);
                    ReadyToUse = true;
                    break;
                case TrollsModel.TutorialRules.ActionId.AchievementCollectReward:
                    StartCoroutine(ShowTutorialAtCollectButton(action, tutorial.TextLocalizationKey));
                    break;
                default:
                    Log.Error("Tutorial.Achievement", ErrorCode.TutorialMissingAction, tutorial.ToString(), this);
                    break;
            }
        }

        private IEnumerator ShowTutorialAtCollectButton(TrollsModel.TutorialRules.TutorialActionRule action, string textKey)
        {
            // Entries are matched by achievement name against the action's entity. When none
            // matches, nothing is shown but ReadyToUse still turns true.
            var entry = entries.FindFirstOrDefault(achievement => achievement.Achievement.Name == action.Entity);
            if (entry != null)
            {
                yield return entry.ShowTutorialAtCollectButton(action, textKey);
                yield return StartCoroutine(ScrollTo(entry, null));
            }
            ReadyToUse = true;
        }

        /// <summary>
        /// Centers the selected entry in the viewport as far as the content range allows. Example:
        /// with the entry at local y -900, a viewport of 600 and content of 2000, y = -900 + 300 =
        /// -600, negated to 600, clamped to 0..1400, giving 600. The content then moves from its
        /// current position toward that point along scrollTween over scrollTime seconds. It stops
        /// early within one unit of the target or when stopScrolling is set.
        /// </summary>
        private IEnumerator ScrollTo(AchievementEntry selected, Action scrollDone)
        {
            if (selected == null)
            {
                Log.WarnNullRef("AchievementPanel", "Could not find achievement", this);
                if (scrollDone != null)
                {
                    scrollDone();
                }
                yield break;
            }

            //Let the scrolling view be updated.
            yield return null;

            var targetY = selected.RectTransform.localPosition.y;

            var viewportHeight = scroll.viewport.rect.height;
            var contentHeight = contentPanel.rect.height;

            var top = 0f;
            // Largest scroll offset, so the view cannot scroll past the end of the content.
            var bottom = contentHeight - viewportHeight;

            var y = targetY + (viewportHeight * 0.5f);
            y = Mathf.Clamp(-y, top, bottom);

            var anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, y);
            stopScrolling = false;

            float time = 0;
            var from = contentPanel.anchoredPosition;
            while (time <= scrollTime)
            {
                if (Math.Abs(contentPanel.anchoredPosition.y - anchoredPosition.y) < 1f)
                {
                    break;
                }

                if (stopScrolling)
                {
                    break;
                }

                contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, scrollTween.Evaluate(time / scrollTime));
                yield return null;
                time += Time.deltaTime;
            }

            if (scrollDone != null)
            {
                scrollDone();
            }
        }

        /// <summary>
        /// All entries are relaid, not only the collected one, and the list is not rebuilt.
        /// </summary>
        private void OnAchievementCollected(TrollsModel.Rules.AchievementLevelRule achievementLevelRule)
        {
            UpdateEntries();
            if (Tutorials.IsCurrentTutorialActionId(Location, TrollsModel.TutorialRules.ActionId.AchievementCollectReward))
            {
                FinishCurrentTutorial();
            }
        }

        private void UpdateEntries()
        {
            for (int i = 0; i < entries.Count; i++)
            {
                AchievementEntry entry = entries[i];
                entry.UpdateLayout();
            }
        }

        /// <summary>
        /// Does nothing until the achievement system exists. Otherwise it refreshes progress,
        /// returns every current entry to the pool, sorts the current achievements and takes one
        /// pooled entry per achievement. It then jumps the scroll back to the top and stops any
        /// remaining motion.
        /// </summary>
        private void UpdateList()
        {
            if (!Achievements.HasInstance())
            {
                return;
            }

            Achievements.UpdateProgress();

            for (int i = 0; i < entries.Count; i++)
            {
                AchievementEntry entry = entries[i];
                PoolService.Put(entryPrefab, entry.GameObject);
            }

            entries.Clear();

            var list = Achievements.CurrentAchievements;
            list.Sort(Achievements.SortAchievementStatus);

            // Populate the list
            for (int i = 0; i < list.Count; i++)
            {
                var achievement = list[i];

                GameObject obj = PoolService.Get(entryPrefab, entryContent);
                obj.SetActive(true);
                // Passing false keeps the entry's local layout values instead of preserving its
                // world position under the new parent.
                obj.transform.SetParent(entryContent, false);
                var lItem = obj.GetComponent<AchievementEntry>();
                lItem.Achievement = achievement;
                lItem.UpdateLayout();
                entries.Add(lItem);
            }

            scroll.content.localPosition = Vector3.zero;
            scroll.StopMovement();
        }

        /// <summary>
        /// Reverses the subscriptions made in Open.
        /// </summary>
        protected override void Close()
        {
            Rules.DeregisterRulesChangedListener(UpdateList);
            Achievements.AchievementCollected -= OnAchievementCollected;
            base.Close();
        }

        /// <summary>
        /// Called from an entry's collect button, with that button's transform as the effect's
        /// starting point.
        /// </summary>
        public void Harvest(Transform buttonTransform, CurrencyValue value)
        {
            HarvestingEffectManager.Instance.Harvest(behindContent, infrontContent, buttonTransform, value);
            if (Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.Achievements, TrollsModel.TutorialRules.ActionId.AchievementCollectReward))
            {
                Tutorials.FinishCurrentTutorial();
            }
        }
    }
}
