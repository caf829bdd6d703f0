using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
    /// <summary>
    /// A bar with a text, showing the time left of a running upgrade or an achievement's progress.
    /// </summary>
    [Serializable]
    public class ProgressSlider : ContentPanel
    {
        [SerializeField]
        private Slider slider;

        [SerializeField]
        private Text text;

        /// <summary>
        /// Shown only while the upgrade runs, e.g. 90 of 120 seconds left fills a quarter.
        /// </summary>
        public void UpdateUpgrade(Upgrade upgrade)
        {
            bool running = upgrade != null && upgrade.Started;
            SetActive(running);
            if (!running)
            {
                return;
            }

            var levelRule = Upgrades.FindNextUpgradeLevelRule(upgrade.UpgradeName, upgrade.Level);
            int total = levelRule != null ? levelRule.UpgradeTime : 0;
            int left = Upgrades.SecondsLeft(upgrade);
            slider.value = total > 0 ? 1f - (float)left / total : 1f;
            text.text = Upgrades.FormatedProgressString(left);
        }

        public void UpdateAchievement(Achievements.Achievement achievement)
        {
            SetActive(true);
            slider.value = achievement.Progress;
            text.text = string.Format("{0}/{1}", Mathf.FloorToInt(achievement.Progress * achievement.Count), achievement.Count);
        }
    }
}
