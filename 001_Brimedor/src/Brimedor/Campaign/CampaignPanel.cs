/*
 * Shows the campaign map for one chapter: its title, the previous and next arrows, and a bar of
 * chapter counters with a marker on the current one. Opening reads the campaign from the scene
 * state's context and picks the last played stage, or else the campaign's first level. It then
 * resolves that stage to a level, a chapter and a campaign. Each layout first updates the shared
 * CampaignController, and the UI helpers afterwards read the current chapter back from it. Moving
 * to the next chapter can be blocked by a building level requirement or by chapter availability,
 * and each block shows a banner.
 */
using System.Collections.Generic;
using Brimedor.Campaign;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.Events;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;

namespace Brimedor.Campaign
{
    public class CampaignPanel : AbstractStateSingleton<CampaignPanel>
    {
        [SerializeField]
        private Brimedor.StateMachine.BackButton backButton;

        [SerializeField]
        private GameObject content;

        [SerializeField]
        private Polyglot.LocalizedText title;

        [SerializeField]
        private ButtonContent leftButton;

        [SerializeField]
        private ButtonContent rightButton;

        [SerializeField]
        private GameObject chapterCounterPrefab;
        
        [SerializeField]
        private RectTransform chapterCounterContent;

        [SerializeField]
        private RectTransform chapterCounterSelection;

        private List<GameObject> chapterCounters = new List<GameObject>();

        public Brimedor.StateMachine.BackButton BackButton
        {
            get => backButton;
            set => backButton = value;
        }

        /// <summary>
        /// Wires the chapter arrows once and points the back and close buttons at the scene's
        /// state.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            leftButton.AddListener(OnPreviousChapter);
            rightButton.AddListener(OnNextChapter);

            UpdateFSMState(Scene.State);
        }

        public void UpdateFSMState(FSMState state)
        {
            if(BackButton != null)
                BackButton.FSMState = state;
            
            if(CloseButton != null)
                CloseButton.FSM = state.FSM;
        }
        /// <summary>
        /// The two close-button action ids share one case. FocusOnEntityInCampaignMap treats
        /// action.Entity as a stage name: it lays out that stage's chapter first, so the stage's
        /// button exists before the tutorial is shown on it. Any other id is ignored.
        /// </summary>
        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
            switch (action.Id)
            {
                case ActionId.FocusCloseButton:
                case ActionId.ForceCloseButton:
                    ShowTutorialAtCloseButton(null, action, tutorial.TextLocalizationKey);
                    break;
                
                case ActionId.FocusOnEntityInCampaignMap:

                    UpdateLayout(action.Entity);
                    Singleton<CampaignController>.Instance.ShowTutorialAtStage(action.Entity, action, tutorial.TextLocalizationKey);
                    break;
            }
        }

        protected override void Toggle(bool toggle)
        {
            content.SetActive(toggle);

            if (toggle )
            {   
                // The campaign comes from the FSM stack context of the scene state. A missing or
                // non-CampaignRule context logs an error and leaves the map empty.
                object state2 = FSMStack.GetContext(Scene.State);
            
                var campaignRule = state2 as CampaignRule;
                if (campaignRule == null) {
                    Log.ErrorNullRef("Campaign", "CampaignRule", this);
                    return;
                }

                string latestLevelInCampaign =
                    GameProgress.GetLastPlayedStageName(campaignRule.Name);
                
                if (string.IsNullOrEmpty(latestLevelInCampaign))
                {
                    // fallback on first stage in campaign
                    latestLevelInCampaign = campaignRule.LevelNames.Count > 0 ? campaignRule.LevelNames[0] : null; 
                }
        
                UpdateLayout(latestLevelInCampaign);
            }
        }

        /// <summary>
        /// Resolves stage, then chapter, then campaign. It logs and stops at the first link that is
        /// missing, so a partial layout never happens.
        /// </summary>
        public void UpdateLayout(string stageName)
        {
            if(string.IsNullOrEmpty(stageName))
            {
                Log.ErrorNullRef("Campaign", "LevelName when opening campaign", this);
                return;
            }
            
            LevelRule level = Levels.Get(stageName);
            if (level == null) {
                Log.ErrorNullRef("Campaign", "LevelRule to "+stageName, this);
                return;
            }
            
            CampaignChapterRule chapter = Levels.GetCampaignChapter(level);
            if (chapter == null) {
                Log.ErrorNullRef("Campaign", "Chapter to "+stageName, this);
                return;
            }
            
            CampaignRule campaign = Levels.GetCampaign(level);
            if (campaign == null) {
                Log.ErrorNullRef("Campaign", "Campaign to "+stageName + " in " + chapter.Name +  " (Chapter references campaign name: "+chapter.CampaignName+")", this);
                return;
            }
            
            UpdateLayout(campaign, chapter);
        }

        private void UpdateLayout(CampaignRule campaignRule, CampaignChapterRule chapter)
        {        
            // Both this check and the one below log on a null campaign, so a null rule produces
            // two log entries.
            Log.ErrorIf("Campaign", campaignRule == null, ErrorCode.CampaignRuleNull, "Initialised campaign panel with null campaign rule");
            
            if (campaignRule == null)
            {
                Log.ErrorNullRef("Campaign", "CampaignRule", this);
                return;
            }
            
            CampaignController.Instance.UpdateLayout(campaignRule, chapter);
            // Must follow the controller update, because the title, buttons and bar read the
            // chapter from CampaignController.
            UpdateUI(campaignRule);
        }

        private void UpdateUI(CampaignRule campaignRule)
        {
            UpdateTitle();
            UpdateButtons();
            UpdateBar(campaignRule);
        }

        private void UpdateTitle()
        {
            title.Key = CampaignController.Instance.CampaignChapter.NameLocalizationKey;
        }

        private void UpdateBar(CampaignRule campaignRule)
        {
            // Returns every earlier counter to the pool before creating one counter per chapter in
            // the campaign.
            PoolService.PutAndClear(chapterCounterPrefab, chapterCounters);
            
            int count = campaignRule.Chapters.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject chapterCounter =  PoolService.Get(chapterCounterPrefab, chapterCounterContent);
                chapterCounters.Add(chapterCounter);
            }
            
            CampaignChapterRule chapter = CampaignController.Instance.CampaignChapter;
            // Chapter.Index is used as 1-based, so a chapter with Index 3 moves the marker under
            // chapterCounters[2].
            int index = chapter.Index - 1;

            chapterCounterSelection.SetParent(chapterCounters[index].transform, false);
            chapterCounterSelection.localPosition = Vector3.zero;
        }

        private void UpdateButtons()
        {
            // Each arrow is interactable only when a neighbouring chapter exists in that
            // direction.
            leftButton.Interactable   = Levels.GetPrevious(CampaignController.Instance.CampaignChapter) != null;
            rightButton.Interactable = Levels.GetNext(CampaignController.Instance.CampaignChapter) != null;
        }

        private void OnPreviousChapter()
        {
            var previous = Levels.GetPrevious(CampaignController.Instance.CampaignChapter);
            
            if (previous == null)
            {
                return;
            }
            
            UpdateLayout(CampaignController.Instance.CampaignRule, previous);
        }

        /// <summary>
        /// Checks the building requirement before chapter availability. If the required building's
        /// upgrade is not found, the building check is skipped.
        /// </summary>
        private void OnNextChapter()
        {
            var next = Levels.GetNext(CampaignController.Instance.CampaignChapter);
            
            if (next != null)
            {
                string buildingName = next.RequiresBuilding;
                int buildingLevel = next.RequiresBuildingLevel;

                Upgrade upgrade = Upgrades.Instance.Upgrade(buildingName);
            
                if(upgrade != null && upgrade.Level < buildingLevel)
                {
                    // The banner text is filled with the building's localized name and the
                    // required level.
                    SceneService.LoadBannerPopup(this, "CHAPTER_REQUIRE_BUILDING_X_AT_LEVEL_Y", null, null, Polyglot.Localization.Get(upgrade.NameLocalizationKey), buildingLevel);
                    return;
                }
                
                if (!Levels.IsCampaignChapterAvailable(next))
                {
                    SceneService.LoadBannerPopup(this, "CHAPTER_REQUIRE_CHAPTER_COMPLETION");
                    return;
                }
            }

            UpdateLayout(CampaignController.Instance.CampaignRule, next);
        }
    }
}
