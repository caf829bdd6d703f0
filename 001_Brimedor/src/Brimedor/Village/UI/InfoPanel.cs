/*
 * Fills an entity info panel for an upgrade. The level is clamped to at least 1, so level 0
 * displays as level 1. The rule, level and name key go to the base Initialize, and then the stats
 * and skills panels are laid out and shown.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class InfoPanel : EntityPanel<InfoPanel>
    {
        [SerializeField] private StatsPanel stats;
        [SerializeField] private SkillsPanel skills;

        protected override void Initialize(UpgradeEntity upgrade)
        {
            UpgradeRule upgradeRule = upgrade.UpgradeRule;
            int level = Mathf.Clamp(upgrade.Level, 1, int.MaxValue);
            Initialize(upgradeRule, level, upgradeRule.NameLocalizationKey);

            stats.UpdateLayout(upgradeRule, level, false);
            stats.Show();
            skills.UpdateLayout(upgradeRule, level, false);
            skills.Show();
        }
    }
}
