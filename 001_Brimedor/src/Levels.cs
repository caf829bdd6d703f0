/*
 * Answers questions about level, chapter and campaign rules against the player's saved progress,
 * and records level completion. Complete marks a level done in GameProgress and then dispatches by
 * level type; campaign levels also unlock their next levels and raise LevelCompleted,
 * ChapterComplete and CampaignComplete in that order when they end a chapter or campaign.
 * Campaigns are found through a level's GroupName and chapters through its SubGroupName, and
 * chapter availability combines a required building level with whether the chapter's first level
 * is available. The UI helpers build level titles and load background sprites.
 */
using System;
using System.Collections.Generic;
using Polyglot;
using TrollsModel.Rules;
using System.Linq;

public class Levels : Singleton<Levels> {
    /// <summary>
    /// Raised by Complete with the level name for every level type; ChapterComplete gets the
    /// chapter name and CampaignComplete the level's group name.
    /// </summary>
    public static event Action<string> LevelCompleted;
    public static event Action<string> ChapterComplete;
    public static event Action<string> CampaignComplete;

    //**************** STATIC FUNCTIONS ***********************//
    public static bool IsTutorial(LevelRule levelRule) {
        // Stays true only until the level is recorded as completed.
        return levelRule != null && levelRule.Tutorial && !IsCompleted(levelRule);
    }

    public static bool IsLastChapter(CampaignChapterRule chapter, CampaignRule campaign = null) {
        campaign = campaign ?? GetCampaign(chapter);
        // Compares the chapter's position with the last index; a chapter missing from the list
        // gives -1 and counts as last only when the list is empty.
        return campaign.Chapters.IndexOf(chapter) == (campaign.Chapters.Count - 1);
    }

    public static bool IsLastLevel(CampaignChapterRule chapter, string levelName) {
        if (!chapter.LevelNames.Contains(levelName)) {
            Log.Error("Level", ErrorCode.RULE_NOT_LOADED, "LevelName was not a part of the chapter: " + chapter.Name);
            return false;
        }
        // Example: with LevelNames [a, b, c], "c" has index 2 and Count - 1 is 2, so it is last.
        return chapter.LevelNames.IndexOf(levelName) == (chapter.LevelNames.Count - 1);
    }

    public static bool IsCompleted(string levelName) {
        return !string.IsNullOrEmpty(levelName) && GameProgress.Instance.Data.LevelsCompleted.Contains(levelName);
    }

    public static bool IsCompleted(LevelRule level) {
        return level != null && IsCompleted(level.Name);
    }

    /// <summary>
    /// LevelsUnlocked holds names added by Unlock and removed by CompleteUnlock, so this turns
    /// false again after CompleteUnlock; it does not read LevelsCompleted.
    /// </summary>
    private static bool IsUnlocked(LevelRule level) {
        return level != null && GameProgress.Instance.Data.LevelsUnlocked.Contains(level.Name);
    }

    /// <summary>
    /// Any one completed previous level is enough. Example: PrevLevels [a, b] with only b completed
    /// gives true; a null or empty list gives false unless AlwaysUnlocked is set.
    /// </summary>
    private static bool IsAvailable(LevelRule level) {

        if (level.AlwaysUnlocked) {
            return true;
        }

        if (level.PrevLevels == null) {
            return false;
        }

        for (int i = 0; i < level.PrevLevels.Count; i++) {

            string tmpName = level.PrevLevels[i];

            if (GameProgress.Instance.Data.LevelsCompleted.Contains(tmpName)) {
                return true;
            }
        }
        return false;
    }

    static public bool IsMultiplayerLevel(LevelRule level) {
        return level != null && level.Type == LevelType.Multiplayer;
    }


    static public bool IsCampaignLevel(LevelRule level) {
        return level != null && level.Type == LevelType.Campaign;
    }

    /// <summary>
    /// Only drops the name from LevelsUnlocked; completion is untouched and SetDirty is not called
    /// here.
    /// </summary>
    public static void CompleteUnlock(LevelRule level) {
        GameProgress.Instance.Data.LevelsUnlocked.Remove(level.Name);
    }

    private static void Unlock(string levelName) {
        if (string.IsNullOrEmpty(levelName)) {
            Log.ErrorNullRef("Level", "levelName");
            return;
        }

        // Duplicate names are ignored; this does not mark progress dirty, so CompleteCampaignLevel
        // calls SetDirty afterwards.
        if (GameProgress.Instance.Data.LevelsUnlocked.Contains(levelName)) {
            return;
        }

        GameProgress.Instance.Data.LevelsUnlocked.Add(levelName);
    }

    public static void Complete(string levelName) {
        var level = Get(levelName);
        if (level == null) {
            Log.ErrorNullRef("Level", "Level from " + levelName, Instance);
            return;
        }

        // Already completed levels return here, so the completion events fire at most once per
        // level name.
        if (IsCompleted(level)) {
            return;
        }

        // Recorded before dispatch, so event handlers already see the level as completed.
        MarkLevelCompleted(levelName);

        switch (level.Type) {
            case LevelType.Campaign:
                CompleteCampaignLevel(level);
                break;
            case LevelType.Tutorial:
                CompleteTutorialLevel(level);
                break;
            case LevelType.Multiplayer:
                CompleteMultiplayerLevel(level);
                break;
            default:
                // Types other than the three handled are logged by their enum name, and the level
                // stays marked completed.
                Log.Error("Level", ErrorCode.INVALID_NAME, "Could not complete level - did not recognise type: " + Enum.GetName(typeof(LevelType), level.Type));
                break;
        }
    }

    private static void CompleteTutorialLevel(LevelRule level) {
        if (LevelCompleted != null) {
            LevelCompleted(level.Name);
        }
    }

    private static void CompleteMultiplayerLevel(LevelRule level) {
        if (LevelCompleted != null) {
            LevelCompleted(level.Name);
        }
    }

    /// <summary>
    /// The completed list is kept sorted after each addition and flagged for saving.
    /// </summary>
    private static void MarkLevelCompleted(string levelName) {
        if (GameProgress.Instance.Data.LevelsCompleted.Contains(levelName)) {
            return;
        }

        GameProgress.Instance.Data.LevelsCompleted.Add(levelName);

        GameProgress.Instance.Data.LevelsCompleted.Sort();
        GameProgress.Instance.SetDirty();
    }

    private static void CompleteCampaignLevel(LevelRule level) {
        var isLastLevelInChapter = false;
        var isLastLevelInCampaign = false;

        var levelName = level.Name;

        var chapter = Levels.GetCampaignChapter(level);

        // Next levels are unlocked before the events fire, so handlers can already find them in
        // LevelsUnlocked.
        if (level.NextLevels != null) {
            foreach (var nextLevelName in level.NextLevels) {
                Unlock(nextLevelName);
            }
        }

        if (IsLastLevel(chapter, levelName)) {
            isLastLevelInChapter = true;
            // The campaign counts as finished only when the last level of its last chapter is
            // completed.
            if (IsLastChapter(chapter)) {
                isLastLevelInCampaign = true;
            }
        }

        GameProgress.Instance.SetDirty();

        if (LevelCompleted != null) {
            LevelCompleted(levelName);
        }

        if (isLastLevelInChapter && ChapterComplete != null) {
            ChapterComplete(chapter.Name);
        }

        if (isLastLevelInCampaign && CampaignComplete != null) {
            CampaignComplete(level.GroupName);
        }
    }

    /// <summary>
    /// Looks the name up in the loaded Rules.Levels table; Complete treats a null result as an
    /// unknown level.
    /// </summary>
    public static LevelRule Get(string levelName) {
        return Rules.Levels.TryGetValue(levelName);
    }

    public static List<LevelRule> GetAll(List<string> levelNames) {
        var levels = new List<LevelRule>();
        foreach (var levelName in levelNames) {
            var temp = Rules.Levels.TryGetValue(levelName);
            // Unknown names are logged and skipped, so the result can be shorter than the input
            // while keeping its order.
            if (temp != null) {
                levels.Add(temp);
            }
            else {
                Log.Error("Level", ErrorCode.RULE_NOT_FOUND, "No level rule exists with the name: " + levelName);
            }
        }
        return levels;
    }


    public static List<Level> AllLevelsOfType(LevelType type, List<LevelRule> levelRules = null) {
        if (levelRules == null) {
            levelRules = Rules.Levels.Values.ToList();
        }

        var levels = new List<Level>();
        foreach (var levelRule in levelRules) {
            if (levelRule.Type != type) {
                continue;
            }
            // Completed and Unlocked are read once here, while Available is worked out on each
            // read of the property.
            levels.Add(new Level {
                LevelRule = levelRule,
                Completed = IsCompleted(levelRule),
                Unlocked = IsUnlocked(levelRule)
            });
        }
        return levels;
    }

    public static List<Level> AllLevels(List<LevelRule> levelRules = null) {
        if (levelRules == null) {
            levelRules = Rules.Levels.Values.ToList();
        }

        var levels = new List<Level>();
        // No type filter here; every given rule becomes a Level.
        foreach (var levelRule in levelRules) {
            var completed = levelRule.AlwaysUnlocked;
            if (!completed) {
                completed = IsAvailable(levelRule);
            }
            levels.Add(new Level {
                LevelRule = levelRule,
                Completed = IsCompleted(levelRule),
                Unlocked = IsUnlocked(levelRule)
            });
        }
        return levels;
    }

    /// <summary>
    /// Pairs a level rule with progress flags; Completed and Unlocked are snapshots set by the
    /// builders above, while Available re-checks current progress every time.
    /// </summary>
    public class Level {
        public LevelRule LevelRule { get; set; }
        public bool Available {
            get {
                return LevelRule.AlwaysUnlocked || IsAvailable(LevelRule);
            }
        }
        public bool Completed { get; set; }
        public bool Unlocked { get; set; }
    }

    public static CampaignChapterRule GetNext(CampaignChapterRule chapter) {

        // An empty campaign name gives null without logging; a name with no matching campaign is
        // logged.
        if (string.IsNullOrEmpty(chapter.CampaignName)) {
            return null;
        }

        CampaignRule campaign;
        if (Rules.Campaigns.TryGetValue(chapter.CampaignName, out campaign)) {
            var nextChapter = campaign.NextChapter(chapter);
            // A neighbouring chapter marked ComingSoon is reported as null, the same as having no
            // neighbour.
            if (nextChapter != null && nextChapter.ComingSoon) {
                return null;
            }
            return nextChapter;
        }

        Log.Error("Level", ErrorCode.RULE_NOT_FOUND, " could not find campaign for chapter: " + chapter.CampaignName);
        return null;
    }


    public static CampaignChapterRule GetPrevious(CampaignChapterRule chapter) {

        if (string.IsNullOrEmpty(chapter.CampaignName)) {
            return null;
        }

        CampaignRule campaign;
        if (Rules.Campaigns.TryGetValue(chapter.CampaignName, out campaign)) {
            var prevChapter = campaign.PreviousChapter(chapter);
            // Same rule as GetNext: a ComingSoon neighbour comes back as null.
            if (prevChapter != null && prevChapter.ComingSoon) {
                return null;
            }
            return prevChapter;
        }

        Log.Error("Level", ErrorCode.RULE_NOT_FOUND, " could not find campaign for chapter: " + chapter.CampaignName);
        return null;
    }

    public static List<LevelRule> GetCampaignLevelRules<T>(T levelContainer) where T : class, ILevelContainer, INamedRule {

        List<LevelRule> rules = new List<LevelRule>();

        if (levelContainer == null || levelContainer.LevelNames == null) {
            return rules;
        }

        // Names with no level rule are skipped without a log, unlike GetAll.
        for (int i = 0; i < levelContainer.LevelNames.Count; i++) {

            LevelRule tmpRule;
            if (Rules.Levels.TryGetValue(levelContainer.LevelNames[i], out tmpRule)) {
                rules.Add(tmpRule);
            }
        }

        return rules;
    }

    private static T FindRuleByName<T>(IList<T> rules, string name) where T : class, INamedRule, ILevelContainer {

        if (string.IsNullOrEmpty(name)) {
            Log.Error("Level", ErrorCode.INVALID_RULE, "No rule name was null/empty '" + typeof(T) + "'");
            return null;
        }

        if (rules == null || rules.Count == 0) {
            Log.ErrorNullRef("Level", "No rules found for '" + typeof(T) + "'");
            return null;
        }

        // Linear search returning the first rule whose Name matches exactly; each failure path
        // logs its own reason.
        for (int i = 0; i < rules.Count; i++) {
            if (rules[i].Name == name) {
                return rules[i];
            }
        }
        Log.Error("Level", ErrorCode.RULE_NOT_FOUND, "No matching rule found for '" + typeof(T) + "' with name " + name);
        return null;
    }

    public static CampaignRule GetCampaign(LevelRule level) {
        if (level == null) {
            Log.ErrorNullRef("Level", "level");
            return null;
        }
        // A level's GroupName is its campaign name; levels without one return null without
        // logging.
        if (string.IsNullOrEmpty(level.GroupName)) {
            return null;
        }
        return CampaignRule(level.GroupName);
    }

    public static CampaignRule GetCampaign(CampaignChapterRule chapter) {
        return CampaignRule(chapter.CampaignName);
    }

    private static CampaignRule CampaignRule(string campaignName) {
        CampaignRule campaign;
        // Campaigns resolve only once the Rules singleton exists and has finished loading; before
        // that this logs and returns null.
        if (Rules.HasInstance() && Rules.IsLoaded && Rules.Campaigns.TryGetValue(campaignName, out campaign)) {
            return campaign;
        }

        Log.Error("Level", ErrorCode.RULE_NOT_LOADED, "Could not load campaign named: " + campaignName);
        return null;
    }

    public static bool IsCampaignChapterAvailable(CampaignChapterRule chapter) {
        // A chapter opens only when both the building requirement and the progress requirement
        // hold.
        return HasRequiredBuilding(chapter) && HasRequiredCampaignProgress(chapter);
    }

    private static bool HasRequiredBuilding(CampaignChapterRule chapter) {
        if (chapter == null) {
            Log.Error("Level", ErrorCode.NULL_REFERENCE, "Campaign Chapter Rule was null");
            return false;
        }

        if (string.IsNullOrEmpty(chapter.RequiresBuilding)) {
            return true;
        }

        if (!Upgrades.HasInstance()) {
            Log.Error("Level", ErrorCode.RULE_NOT_LOADED, "Upgrades is not available. Are startup scripts initialised?");
            return false;
        }

        var building = Upgrades.Instance.Upgrade(chapter.RequiresBuilding);
        if (building != null) {
            var currentLevel = building.Level;
            // Example: a chapter needing building level 3 stays closed while the building is at
            // level 2 and opens at 3 or above.
            if (currentLevel < chapter.RequiresBuildingLevel) {
                return false;
            }
            return true;
        }

        Log.Error("Level", ErrorCode.RULE_NOT_FOUND, "Required building for chapter '" + chapter.Name + "' does is not a valid upgrade: '" + chapter.RequiresBuilding + "'");
        return false;
    }

    private static bool HasRequiredCampaignProgress(CampaignChapterRule chapter) {
        // Progress is judged by the chapter's first level alone: it must be AlwaysUnlocked or have
        // a completed previous level.
        return chapter != null && IsAvailable(Get(chapter.LevelNames[0]));
    }

    public static CampaignChapterRule GetCampaignChapter(LevelRule level) {

        if (!IsCampaignLevel(level)) {
            return null;
        }

        var campaign = GetCampaign(level);
        if (campaign != null) {
            // SubGroupName names the level's chapter within its campaign.
            var chapter = FindRuleByName<CampaignChapterRule>(campaign.Chapters, level.SubGroupName);
            return chapter;
        }

        return null;
    }

    //*********************** UI STATIC FUNCTIONS ********************************//
    public static void UpdateLevelTitle(LevelRule levelRule, LocalizedText text) {
        if (levelRule == null) {
            Log.ErrorNullRef("Level", "Could not update title of level as the LevelRule is null");
            return;
        }

        switch (levelRule.Type) {
            case LevelType.Campaign:

                if (!string.IsNullOrEmpty(levelRule.GroupName)) {
                    var chapter = GetCampaignChapter(levelRule);
                    if (chapter != null) {
                        // The chapter index and the 1-based position are passed on; for example,
                        // the third level has index 2 and is shown as 3.
                        var levelNumber = chapter.LevelNames.IndexOf(levelRule.Name);
                        text.UpdateLayout(levelRule.NameLocalizationKey, (chapter.Index), (levelNumber + 1));
                    }
                }
                break;
            default:
                // Outside campaigns the shown number is the count of previous levels plus one, and
                // a null PrevLevels counts as none.
                text.UpdateLayout(levelRule.NameLocalizationKey, ((levelRule.PrevLevels == null ? 0 : levelRule.PrevLevels.Count) + 1));
                break;
        }
    }

    public static UnityEngine.Sprite LoadBackground(GeneratedLevel level, string spriteName) {
        LevelBackgroundRule background = level.Background;
        // Resources.LoadAll returns every sprite stored at that path under a Resources folder,
        // such as the slices of one texture, and the one named spriteName is chosen from them.
        string path = "Campaigns/" + background.Sprite;

        UnityEngine.Sprite[] sprites = UnityEngine.Resources.LoadAll<UnityEngine.Sprite>(path);

        UnityEngine.Sprite sprite = sprites.FindFirstOrDefault(s => s.name == spriteName);

        return sprite;
    }
}
