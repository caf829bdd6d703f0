/*
 * Shows one achievement row. UpdateLayout fills the title, level and description from the assigned
 * Achievement, showing a collect button for finished achievements and a reward label for
 * unfinished ones. Pressing collect collects the achievement and asks the achievement panel to
 * play the harvest effect from the button.
 */
using UnityEngine;

namespace Brimedor.Village
{
    public class AchievementEntry : BehaviourExt
    {
        [SerializeField] private Polyglot.LocalizedText title;
        [SerializeField] private Polyglot.LocalizedText level;
        [SerializeField] private Polyglot.LocalizedText description;
        [SerializeField] private ProgressSlider progress;
        [SerializeField] private CurrencyButtonContent collectButton;
        [SerializeField] private ResourceContent rewardLabel;
        public Achievements.Achievement Achievement { get; set; }

        public void UpdateLayout()
        {
            if (Achievement == null)
            {
                Log.WarnNullRef("Achievement", "AchievementStatus", this);
                return;
            }

            title.Key = Achievement.NameLocalizationKey;
            if (level != null)
            {
                level.SetParameter(Achievement.CurrentLevel);
            }

            // Above level one, the minimum level goes to the description as an extra parameter;
            // otherwise only the count is passed.
            if (Achievement.MinLevel > 1)
            {
                description.UpdateLayout(Achievement.DescLocalizationKey, Achievement.Count, Achievement.MinLevel);
            }
            else
            {
                description.UpdateLayout(Achievement.DescLocalizationKey, Achievement.Count);
            }
            // OnClick reads Achievement when pressed, so reassigning Achievement later changes
            // what gets collected.
            collectButton.SetListener(OnClick);
            collectButton.UpdateButton(Achievement);
            collectButton.SetActive(Achievement.Finished);

            rewardLabel.Update(Achievement);
            rewardLabel.SetActive(!Achievement.Finished);
            progress.UpdateAchievement(Achievement);
        }

        private void OnClick()
        {
            Achievements.Instance.Collect(Achievement);
            // The reward currency is looked up after Collect, and its effect starts at the collect
            // button's position.
            var reward = Achievements.AchievementCurrency(Achievement);
            HarvestBuilding(reward);
        }

        private void HarvestBuilding(CurrencyValue value)
        {
            UI.AchievementPanel.Instance.Harvest(collectButton.Button.transform, value);
        }

        public Coroutine ShowTutorialAtCollectButton(TrollsModel.TutorialRules.TutorialActionRule action, string arrowTextLocalizationKey)
        {
            return collectButton.ShowTutorial(null, action, arrowTextLocalizationKey);
        }
    }
}
