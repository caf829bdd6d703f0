/*
 * Runs data-driven tutorial steps. FindCurrentTutorial picks the first tutorial rule, optionally
 * filtered by location, whose session time, repeat delay and conditions all pass; PlayTutorial
 * makes it current, plays its pre-event, and passes its action to the panel for its location or
 * handles stage, guide and analytics actions itself. The static Finish helpers end the current
 * tutorial only when its location and action id match the interaction that just happened.
 * FinishTutorial hides the pointers, closes the guide, logs analytics and plays the post-event,
 * which can chain into another tutorial.
 */
using System;
using System.Linq;
using Brimedor;
using Brimedor.Army;
using Brimedor.Campaign;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using Brimedor.Village;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

// ReSharper disable RedundantDefaultMemberInitializer

public class Tutorials : Singleton<Tutorials>
{
    /// <summary>
    /// Shared state: set by PlayTutorial and cleared by FinishTutorial only when the finished rule
    /// is still the current one.
    /// </summary>
    public static TutorialRule CurrentTutorial;

    public static bool IsCurrentTutorialActionId(LocationType location, ActionId action)
    {
        // A tutorial without an action never matches.
        return CurrentTutorial != null && CurrentTutorial.Location == location && CurrentTutorial.Action != null && CurrentTutorial.Action.Id == action;
    }

    public static void FinishCurrentTutorial()
    {
        // With no current tutorial, FinishTutorial only hides the arrow and hand tap.
        Instance.FinishTutorial(CurrentTutorial);
    }

    public static void FinishCloseTutorial(LocationType location)
    {
        if (IsCurrentTutorialActionId(location, ActionId.Close)) FinishCurrentTutorial();
    }

    public static void FinishHarvestTutorial()
    {
        if (IsCurrentTutorialActionId(LocationType.Village, ActionId.ClickMine)) FinishCurrentTutorial();
    }

    public static void FinishTutorialGuide(LocationType location)
    {
        if (IsCurrentTutorialActionId(location, ActionId.CloseGuide)) FinishCurrentTutorial();
    }

    public static TutorialRule FindCurrentTutorial(LocationType location)
    {
        if (DebugSettings.HasInstance() && DebugSettings.Instance.SkipTutorials) return null;
        // LocationType.None matches every rule; when several rules pass, the first in the
        // dictionary's enumeration order wins.
        return Rules.Tutorials.Values.Where(rule => location == LocationType.None || rule.Location == location)
                .FirstOrDefault(CheckTutorialConditions);
    }

    public void FinishTutorial(TutorialRule tutorial)
    {
        TutorialController.HideArrow();
        TutorialController.HideHandTap();
        // The pointers are hidden even when there is nothing to finish.
        if (tutorial == null) return;
        if (CurrentTutorial == tutorial) CurrentTutorial = null;

        // Skipped for CloseGuide tutorials, whose guide LoadGuide opened with
        // FinishCurrentTutorial as its callback.
        if (tutorial.Action == null || tutorial.Action.Id != ActionId.CloseGuide)
            CloseGuide();

        LogFinishTutorialEvent(tutorial);

        // CurrentTutorial is cleared before this, so a tutorial chained by the post-event stays
        // current.
        if (tutorial.PostEvent != null) PlayEvent(tutorial.PostEvent);
    }

    static void LogFinishTutorialEvent(TutorialRule tutorial)
    {
        // An AnalyticsId of 0 or less logs nothing.
        if (tutorial.AnalyticsId > 0)
            AnalyticsService.LogEvent("FinishTutorial", "AnalyticsId", tutorial.AnalyticsId);
    }

    public void PlayTutorial(LocationType location)
    {
        TutorialRule tutorialRule = FindCurrentTutorial(location);
        if (tutorialRule == null) return;
        if (DebugSettings.Instance.SkipTutorials) return;
        PlayTutorial(tutorialRule);
    }

    public Coroutine LoadGuide(TutorialRule tutorial, LocationType location, GuidePosition position)
    {
        return SceneService.LoadGuide(this, location, tutorial.GuideLocalizationKey, position, true, true, FinishCurrentTutorial, null, null);
    }

    void DoAction(TutorialRule tutorial, LocationType location)
    {
        // Only StartStage, FinishTutorialWithAnalytics and CloseGuide are handled here; any other
        // action id goes to the panel for the location, and locations not listed do nothing.
        switch (tutorial.Action.Id)
        {
        default:
            switch (location)
            {
            case LocationType.Village:
            case LocationType.UGVillage: VillageController.DoAction(tutorial, tutorial.Action); break;
            case LocationType.EntityUpgradePanel: EntityUpgradePanel.Instance.DoAction(tutorial, tutorial.Action); break;
            case LocationType.Unlock: UnlockPanel.Instance.DoAction(tutorial, tutorial.Action); break;
            case LocationType.UpgradePanel: UpgradePanel.Instance.DoAction(tutorial, tutorial.Action); break;
            case LocationType.ArmySelection: ArmySelection.Instance.DoAction(tutorial, tutorial.Action); break;
            case LocationType.AchievementGuide: AchievementPanel.Instance.DoAction(tutorial, tutorial.Action); break;
            case LocationType.Campaign: CampaignPanel.Instance.DoAction(tutorial, tutorial.Action); break;
            }
            break;
        case ActionId.StartStage:
            // Analytics are logged as soon as the stage load starts.
            PlayStage(tutorial.Action.Entity); LogFinishTutorialEvent(tutorial);
            break;

        case ActionId.FinishTutorialWithAnalytics: LogFinishTutorialEvent(tutorial); break;

        case ActionId.CloseGuide:
            LoadGuide(tutorial, location, GuidePosition.Middle);
            LogFinishTutorialEvent(tutorial);
            break;
        }
    }

    public void PlayTutorial(TutorialRule tutorialRule)
    {
        // Set before the pre-event, so a tutorial chained by that event replaces it as current
        // while this call still performs its own action.
        CurrentTutorial = tutorialRule;
        if (tutorialRule.PreEvent != null) PlayEvent(tutorialRule.PreEvent);
        if (tutorialRule.Action != null) DoAction(tutorialRule, tutorialRule.Location);

        // Records when the rule was played, keyed by name, so CheckTutorialConditions can hold it
        // back. Example: with MinDelayTime 3600 the rule is not picked again for an hour.
        if (tutorialRule.MinDelayTime > 0)
        {
            GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes[tutorialRule.Name] = Clock.UtcNow;
            GameProgress.Instance.SetDirty();
        }
    }

    void PlayEvent(TutorialEventRule tutorialEventRule)
    {
        // The guide opens even when no follow-up tutorial is named; an unknown tutorial name is
        // ignored.
        if (tutorialEventRule.Guide != null) OpenGuide(tutorialEventRule.Guide);
        if (string.IsNullOrEmpty(tutorialEventRule.Tutorial)) return;
        TutorialRule tutorial = Rules.Tutorials.TryGetValue(tutorialEventRule.Tutorial);
        if (tutorial == null) return;
        PlayTutorial(tutorial);
    }

    public Coroutine OpenGuide(GuideRule rule)
    {
        // An empty text key opens nothing and returns null.
        if (string.IsNullOrEmpty(rule.Textkey)) return null;
        // Guides from events always open with the Village location.
        return SceneService.LoadGuide(this, LocationType.Village, rule.Textkey, rule.Position, rule.CloseOnClick, rule.StopTime, null, null, null);
    }

    public void CloseGuide()
    {
        FSMService.Go("GuideFSM", "Off");
    }

    Coroutine PlayStage(string stageName)
    {
        LevelRule levelRule = Levels.Get(stageName);
        if (levelRule == null)
        {
            // The warning includes the total level count to help trace a wrong stage name.
            Log.WarnNullRef("Tutorial", "levelRule named " + stageName + " in " + Levels.AllLevels(null).Count + " levels", this);
            return null;
        }
        return SceneService.LoadGame(this, levelRule, null, Stage.Instance.Play);
    }

    static bool CheckTutorialConditions(TutorialRule tutorialRule)
    {
        // MinSessionTime is in seconds since Clock.UtcStart. Example: 120 keeps the rule back for
        // the first two minutes of the session.
        if (tutorialRule.MinSessionTime > 0)
        {
            var dt = Clock.UtcNow - Clock.UtcStart;
            if (dt.TotalSeconds < tutorialRule.MinSessionTime) return false;
        }

        if (tutorialRule.MinDelayTime > 0)
        {
            var lastCompleteTime = GameProgress.Instance.Data.Tutorial.LastCompletedUtcTimes.TryGetValue(tutorialRule.Name);
            var dt = Clock.UtcNow - lastCompleteTime;
            if (dt.TotalSeconds < tutorialRule.MinDelayTime) return false;
        }

        var tutorialConditions = tutorialRule.Conditions;
        // A null list means the rule never passes, while an empty list passes because All is true
        // for no elements.
        return tutorialConditions != null && tutorialConditions.All(conditionRule =>
        {
            return CheckCondition(conditionRule);
        });
    }

    static bool CheckCondition(TutorialConditionRule condition)
    {
        // A null entry fails the whole rule.
        if (condition == null)
        {
            Log.WarnNullRef("Tutorial", "condition");
            return false;
        }

        switch (condition.Type)
        {
        case TutorialConditionType.HasCompletedStage: return Levels.IsCompleted(condition.Stage);
        case TutorialConditionType.HasNotCompletedStage: return !Levels.IsCompleted(condition.Stage);
        // Example: with UpgradeLevel 3 this passes at level 3 or higher, and UpgradeHasNotLevel
        // passes exactly below 3.
        case TutorialConditionType.UpgradeHasLevel: return Upgrades.Instance.UpgradeLevel(condition.Upgrade) >= condition.UpgradeLevel;
        case TutorialConditionType.UpgradeHasNotLevel: return Upgrades.Instance.UpgradeLevel(condition.Upgrade) < condition.UpgradeLevel;
        case TutorialConditionType.UpgradeStarted: return IsUpgradeStarted(condition.Upgrade);
        case TutorialConditionType.UpgradeNotStarted: return !IsUpgradeStarted(condition.Upgrade);
        case TutorialConditionType.UpgradeCollectable: return Upgrades.Instance.IsCollectable(condition.Upgrade);
        case TutorialConditionType.UpgradeNotCollectable: return !Upgrades.Instance.IsCollectable(condition.Upgrade);
        case TutorialConditionType.Always: return true;
        case TutorialConditionType.Never: return false;
        case TutorialConditionType.AchievementCollectable: return Achievements.IsCollectable(condition.Achievement, condition.AchievementLevel);
        case TutorialConditionType.AchievementCollected: return Achievements.IsCollected(condition.Achievement, condition.AchievementLevel);
        case TutorialConditionType.HasFullMine: return Upgrades.CurrentUpgrades.Any(Harvest.Instance.IsMineFull);
        case TutorialConditionType.HasAvailableUpgrades: return Upgrades.Instance.AnyAvailableUpgrades;
        case TutorialConditionType.HasCollectableUpgrades: return Upgrades.CurrentUpgrades.Any(data => data.Completed);
        case TutorialConditionType.UpgradeSelected: return IsUpgradeSelected(condition.Upgrade);
        case TutorialConditionType.UpgradeNotSelected: return !IsUpgradeSelected(condition.Upgrade);
        case TutorialConditionType.CampaignSelected: return IsCampaignSelected(condition.Campaign);
        case TutorialConditionType.CampaignNotSelected: return !IsCampaignSelected(condition.Campaign);
        case TutorialConditionType.StageSelected: return IsStageSelected(condition.Stage);
        case TutorialConditionType.StageNotSelected: return !IsStageSelected(condition.Stage);
        case TutorialConditionType.HasCurrencyAmount: return Currencies.Has(condition.Currency, condition.Amount);
        case TutorialConditionType.HasNotCurrencyAmount: return !Currencies.Has(condition.Currency, condition.Amount);
        case TutorialConditionType.HasViewedLocation: return GameProgress.Instance.IsLocationViewed(condition.Location);
        case TutorialConditionType.HasNotViewedLocation: return !GameProgress.Instance.IsLocationViewed(condition.Location);
        // Unknown types are logged and fail the condition.
        default:
            Log.Error("Tutorial", ErrorCode.UnknownEnum, condition.Type.ToString());
            break;
        }
        return false;
    }

    static bool IsUpgradeStarted(string upgradeName)
    {
        Upgrade upgrade = Upgrades.Instance.Upgrade(upgradeName);
        return upgrade != null && upgrade.Started;
    }

    static bool IsStageSelected(string stage)
    {
        // The stage must exist in the level rules and be listed in the selected campaign chapter.
        LevelRule l = Rules.Levels.TryGetValue(stage);
        if (l != null)
        {
            CampaignChapterRule chapter = CampaignController.Instance.CampaignChapter;
            return chapter != null && chapter.LevelNames.Contains(stage);
        }
        return false;
    }

    static bool IsCampaignSelected(string campaignName)
    {
        VillageEntity entity = VillageEntityPanel.SelectedEntity;
        // The selected village entity must be a campaign with exactly that name.
        return entity != null && entity.IsCampaign && entity.CampaignName == campaignName;
    }

    static bool IsUpgradeSelected(string upgradeName)
    {
        if (string.IsNullOrEmpty(upgradeName))
        {
            Log.WarnNullRef("Upgrade", "Condition.Upgrade");
            return false;
        }
        UpgradeRule upgradeRule = Upgrades.UpgradeRule(upgradeName);
        if (upgradeRule == null) return false;
        // Non-entity upgrades are matched against the upgrade panel's selection, entity upgrades
        // against the selected village entity's upgrade rule.
        if (upgradeRule.Type != UpgradeType.Entity) return EntityUpgradePanel.SelectedUpgrade == upgradeRule;
        VillageEntity entity = VillageEntityPanel.SelectedEntity;
        return entity != null && entity.UpgradeRule == upgradeRule;
    }
}
