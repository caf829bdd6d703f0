using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// One row of SkillsPanel: a skill of the entity, marked with the level that unlocks it while
    /// the shown level is below that.
    /// </summary>
    public class EntitySkill : BehaviourExt
    {
        [SerializeField] private LocalizedText label;
        [SerializeField] private Text unlockLevel;
        [SerializeField] private Animator animator;

        public void UpdateLayout(LevelUpgradeRule skill, int level)
        {
            label.Key = skill.NameLocalizationKey;
            unlockLevel.gameObject.SetActive(skill.UnlockLevel > level);
            unlockLevel.text = string.Format("Unlocks at level {0}", skill.UnlockLevel);
        }

        public void SetTrigger(string trigger)
        {
            animator.SetTrigger(trigger);
        }
    }
}
