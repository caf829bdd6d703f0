using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// One row of StatsPanel: the stat's name and value, with the old value when it changes.
    /// </summary>
    public class EntityStat : BehaviourExt
    {
        [SerializeField] private LocalizedText label;
        [SerializeField] private Text value;
        [SerializeField] private Animator animator;

        /// <summary>
        /// Example: old 10 and new 12 read "10 > 12".
        /// </summary>
        public void UpdateLayout(LevelStatRule stat)
        {
            label.Key = stat.NameLocalizationKey;
            value.text = Mathf.Approximately(stat.OldValue, stat.Value)
                ? stat.Value.ToString()
                : string.Format("{0} > {1}", stat.OldValue, stat.Value);
        }

        public void SetTrigger(string trigger)
        {
            animator.SetTrigger(trigger);
        }
    }
}
