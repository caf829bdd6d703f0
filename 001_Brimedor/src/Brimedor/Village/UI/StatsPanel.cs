/*
 * Builds and animates the stat entries for an upgrade at a given level. UpdateLayout returns the
 * previous pooled EntityStat objects, hides the container, looks up the level rule and creates one
 * entry per stat. Show reveals them all at once, while PlayOpenAnimation reveals them in stages.
 * Setting Finish makes WaitForStatsFinishOrSeconds end the animation waits early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    [Serializable]
    public class StatsPanel
    {
        [SerializeField] private ContentPanel statsContent;
        [SerializeField] private CanvasGroup statsContentAlpha;
        [SerializeField] private GameObject statsPrefab;

        private List<EntityStat> stats = new List<EntityStat>();

        public void Reset(Transform scrollviewViewportDragStatscontent)
        {
        }

        public bool Finish { get; set; }

        public void UpdateLayout(UpgradeRule upgrade, int level, bool onlyShowDelta = false)
        {
            Finish = false;
            PutStatUpgrades();
            Hide();
            var levelRule = PlayerEntityService.GetLevelRule(upgrade, level);
            // A missing level rule is logged with the entity name, type and level, and the panel
            // is left empty and hidden.
            if (levelRule == null)
            {
                Log.ErrorNullRef("Skills", "Could not find level rule for " + upgrade.UpgradedEntityName +
                                           " (" + upgrade.Type + ") at level " + level);
                return;
            }
            CreateStats(levelRule, onlyShowDelta);
        }

        private void PutStatUpgrades()
        {
            for (var index = 0; index < stats.Count; index++)
            {
                var s = stats[index];
                PoolService.Put(s, s.GameObject);
            }

            stats.Clear();
        }

        public void Show()
        {
            statsContentAlpha.alpha = stats.Count > 0 ? 1 : 0;
            statsContent.SetActive(stats.Count > 0);
            // Show fires "Show" on every entry at once, skipping the Open and Reveal sequence.
            for (var index = 0; index < stats.Count; index++)
            {
                var stat = stats[index];
                stat.SetTrigger("Show");
            }
        }

        public void Hide()
        {
            statsContentAlpha.alpha = 0;
            statsContent.SetActive(false);
        }

        private void CreateStats(ILevelUpgradeRule currentUpgradeRule, bool onlyShowDelta)
        {
            if (currentUpgradeRule == null)
            {
                Log.WarnNullRef("Skills", "CurrentUpgrade");
                return;
            }

            // This local shadows the stats field, which AddStat reaches through this.stats.
            var stats = currentUpgradeRule.Stats;
            if (stats == null)
            {
                Log.WarnNullRef("UpgradePanel", "currentUpgradeRule.Upgrades");
                return;
            }

            for (var index = 0; index < stats.Count; index++)
            {
                var levelStatRule = stats[index];
                // With onlyShowDelta, only stats marked ShowDelta are added; without it, all stats
                // are added.
                if (onlyShowDelta && !levelStatRule.ShowDelta)
                {
                    continue;
                }

                AddStat(levelStatRule);
            }
        }

        private void AddStat(LevelStatRule stat)
        {
            var newStat = PoolService.Get<EntityStat>(statsPrefab, statsContent.Transform);
            newStat.UpdateLayout(stat);
            this.stats.Add(newStat);
        }

        public IEnumerator PlayOpenAnimation()
        {
            // Example with 3 stats and no skip: the Open triggers fire at about 0, 0.2 and 0.4 s,
            // a 1 s pause follows, and then the Reveals run 0.1 s apart. Once Finish is set, the
            // remaining Open triggers fire with no wait between them, and the later waits end at
            // once.
            if (stats.Count > 0)
            {
                statsContentAlpha.alpha = 1;
                statsContent.SetActive(true);
                foreach (var stat in stats)
                {
                    stat.SetTrigger("Open");
                    if (!Finish)
                        yield return new WaitForStatsFinishOrSeconds(0.2f, this);
                }

                yield return new WaitForStatsFinishOrSeconds(1, this);
                foreach (var stat in stats)
                {
                    stat.SetTrigger("Reveal");
                    yield return new WaitForStatsFinishOrSeconds(0.1f, this);
                }
            }
        }
    }
}
