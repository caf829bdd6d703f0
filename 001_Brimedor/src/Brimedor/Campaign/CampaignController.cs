/*
 * Owns the level buttons of one campaign chapter and the pooled settings object for the current
 * campaign. UpdateLayout stores the campaign and chapter, returns the previous settings to the
 * pool and takes new ones for the chapter. CreateButton takes a button from the pool according to
 * the level's content type. RemoveButtons returns each button to the pool of that same prefab.
 * UpdateButtonPositions then places the created buttons evenly along a spline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.Campaign;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Campaign
{
    public class CampaignController : Singleton<CampaignController>
    {
        [SerializeField]
        private GameObject levelButtonPrefab;

        [SerializeField]
        private GameObject specialButtonPrefab;
        
        [SerializeField]
        private GameObject bossButtonPrefab;
        
        [SerializeField]
        private Transform parent;

        [NonSerialized]
        private CampaignRule campaignRule;

        [NonSerialized]
        private CampaignChapterRule campaignChapter;

        /// <summary>
        /// Stores the content type with each button so that RemoveButtons can return it to the pool
        /// of the prefab it came from.
        /// </summary>
        private readonly List<KeyValuePair<LevelContentType, LevelButton>> stageButtons = new List<KeyValuePair<LevelContentType, LevelButton>>();
        
        public Transform Parent
        {
            get => parent;
            set => parent = value;
        }

        public CampaignRule CampaignRule => campaignRule;

        public CampaignSettings Settings { get; private set; }

        public CampaignChapterRule CampaignChapter => campaignChapter;

        public void UpdateLayout(CampaignRule campaign, CampaignChapterRule chapter)
        {
            this.campaignRule = campaign;
            this.campaignChapter = chapter;
            
            UpdateCampaignSettings();
            
            if(DebugCampaignOverlay.HasInstance())
                DebugCampaignOverlay.Instance.UpdateChapter(CampaignChapter);
        }

        /// <summary>
        /// Releases the old settings before getting new ones, so only one settings object is taken
        /// from the pool at a time.
        /// </summary>
        private void UpdateCampaignSettings()
        {
            if(Settings != null)
                Put(Settings);
            
            this.Settings = PoolService.Get(CampaignRule, Parent);
            Settings.UpdateChapter(CampaignChapter);
        }

        public void RemoveButtons()
        {
            if (stageButtons == null || stageButtons.Count == 0)
            {
                return;
            }

            for (int i = 0; i < stageButtons.Count; i++)
            {
                KeyValuePair<LevelContentType, LevelButton> keyButton = stageButtons[i];
                LevelContentType type = keyButton.Key;
                LevelButton button = keyButton.Value;

                if (button == null)
                {
                    continue;
                }

                // The type is mapped back to a prefab here, which must match the prefab
                // CreateButton used for this button.
                PoolService.Put(GetButtonPrefab(type), button.GameObject);
            }
            
            stageButtons.Clear();
        }

        public void CreateButton(Levels.Level level, Transform buttonParent)
        {
            LevelContentType contentType = level.LevelRule.ContentType;
            
            GameObject buttonPrefab = Singleton<CampaignController>.Instance.GetButtonPrefab(contentType);
            LevelButton button = PoolService.Get<LevelButton>(buttonPrefab, buttonParent);
        
            button.Level = level;
            stageButtons.Add(new KeyValuePair<LevelContentType, LevelButton>(contentType, button));
        }

        /// <summary>
        /// SpecialMatch maps to the special prefab and BossMatch to the boss prefab. Every other
        /// content type uses the plain level prefab.
        /// </summary>
        private GameObject GetButtonPrefab(LevelContentType type)
        {
            GameObject result = null;

            switch (type)
            {
                case LevelContentType.SpecialMatch:
                    result = specialButtonPrefab;
                    break;
                case LevelContentType.BossMatch:
                    result = bossButtonPrefab;
                    break;

                default:
                    result = levelButtonPrefab;
                    break;
            }

            return result;
        }

        private void Put(CampaignSettings settings)
        {
            PoolService.Put(settings);
        }

        /// <summary>
        /// Shows the tutorial only on the first button whose level name matches, and does nothing
        /// if none matches.
        /// </summary>
        public void ShowTutorialAtStage(string levelName, TrollsModel.TutorialRules.TutorialActionRule rule, string textKey)
        {
            foreach (KeyValuePair<LevelContentType, LevelButton> stageButton in stageButtons)
            {
                LevelButton levelButton = stageButton.Value;
                if (levelButton.Level.LevelRule.Name == levelName)
                {
                    levelButton.ShowTutorial(null, rule, textKey);
                    break;
                }
            }
        }

        /// <summary>
        /// Spreads the buttons over the spline parameter from 0 to 1 in creation order. With 5
        /// buttons, totalButtons is 4, so button 2 goes to 2/4 = 0.5. A single button goes to 1.
        /// Zero buttons make the loop skip.
        /// </summary>
        public IEnumerator UpdateButtonPositions(List<Levels.Level> chapterProgress, RageSpline rageSpline)
        {
            int totalButtons = stageButtons.Count - 1;

            // If the spline's start reads as the world origin, this waits one frame before
            // sampling. It waits only once.
            if (rageSpline.GetPositionWorldSpace(0) == Vector3.zero)
            {
                yield return null;
            }
            
            int levelIndex = 0;
            while (levelIndex < stageButtons.Count)
            {
                float splinePosition = 1f;
				if (totalButtons > 0) {
		            splinePosition = (float)levelIndex / totalButtons;
				}

                Vector3 position = rageSpline.GetPositionWorldSpace(splinePosition);
                var button = stageButtons[levelIndex];
                
                button.Value.UpdateLayout(position, levelIndex);
                levelIndex++;
            }
        }
    }
}
