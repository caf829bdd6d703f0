/*
 * Builds and animates the list of skill entries for an upgrade at a given level. UpdateLayout
 * returns the earlier pooled entries, hides the container and creates one pooled EntitySkill per
 * level upgrade rule. The entries stay hidden until Show or the PlayOpenAnimation coroutine
 * reveals them. Setting Finish to true makes WaitForFinishOrSeconds end the animation waits early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    [Serializable]
    public class SkillsPanel
    {
        public bool Finish { get; set; }

        [SerializeField] private ContentPanel skillsContent;
        [SerializeField] private CanvasGroup skillsContentAlpha;
        [SerializeField] private GameObject skillPrefab;

        private List<EntitySkill> skills = new List<EntitySkill>();

        public void Reset(Transform findChild)
        {
        }

        public void UpdateLayout(UpgradeRule upgrade, int level, bool onlyShowDelta = false)
        {
            // Finish is cleared so that a skip from an earlier run does not cut short the waits of
            // the new open animation.
            Finish = false;
            PutAdvancedUpgrades();
            Hide();
            var levelRule = PlayerEntityService.GetLevelRule(upgrade, level);
            CreateSkills(level, levelRule, onlyShowDelta);
        }

        private void PutAdvancedUpgrades()
        {
            for (var index = 0; index < skills.Count; index++)
            {
                var s = skills[index];
                // Each entry goes back to the pool with its GameObject. The list is cleared
                // afterwards, so Show and PlayOpenAnimation see only the new entries.
                PoolService.Put(s, s.GameObject);
            }

            skills.Clear();
        }


        private void CreateSkills(int level, ILevelUpgradeRule currentUpgradeRule, bool onlyShowDelta)
        {
            if (currentUpgradeRule == null)
            {
                Log.WarnNullRef("Skills", "CurrentUpgrade");
                return;
            }

            var upgrades = currentUpgradeRule.Upgrades;
            if (upgrades == null)
            {
                Log.WarnNullRef("Skills", "currentUpgradeRule.Upgrades");
                return;
            }

            for (var index = 0; index < upgrades.Count; index++)
            {
                var levelUpgradeRule = upgrades[index];
                // With onlyShowDelta, rules whose UnlockLevel is above the current level are
                // skipped. For example, at level 3 a rule that unlocks at 5 is left out. Without
                // the flag, all rules are shown.
                if (onlyShowDelta && levelUpgradeRule.UnlockLevel > level)
                {
                    continue;
                }

                AddSkill(levelUpgradeRule, level);
            }
        }

        private void AddSkill(LevelUpgradeRule upgrade, int level)
        {
            var newSkill = PoolService.Get<EntitySkill>(skillPrefab, skillsContent.Transform);
            newSkill.UpdateLayout(upgrade, level);
            skills.Add(newSkill);
        }


        public void Hide()
        {
            skillsContentAlpha.alpha = 0;
            skillsContent.SetActive(false);
        }

        public IEnumerator PlayOpenAnimation()
        {
            // The first 1 s delay ends early once Finish is set. After it, each skill gets its
            // Open trigger 0.2 s apart, and Finish shortens those waits too.
            yield return new WaitForFinishOrSeconds(1, this);
            if (skills.Count > 0)
            {
                skillsContentAlpha.alpha = 1;
                skillsContent.SetActive(true);
                foreach (var skill in skills)
                {
                    skill.SetTrigger("Open");
                    yield return new WaitForFinishOrSeconds(0.2f, this);
                }
            }
        }

        public void Show()
        {
            // With no skills, the container stays hidden.
            skillsContentAlpha.alpha = skills.Count > 0 ? 1 : 0;
            skillsContent.SetActive(skills.Count > 0);
        }
    }
}
