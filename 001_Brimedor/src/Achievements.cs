/*
 * Tracks the player's progress on every achievement rule and combines locally computed progress
 * with the collected levels reported by the server. Start creates one Achievement per rule in the
 * shared static CurrentAchievements list. UpdateFromServer attaches server records, recomputes
 * each entry through UpdateAchievement, raises AchievementCollected and plays a sound when a
 * collected level rises, and then re-sorts the list. UpdateProgress recomputes every entry from
 * game statistics. FindCurrentLevelProgress walks a rule's three levels and dispatches on the rule
 * type to a counter, and each counter reduces to a count-over-target ratio.
 */
using JetBrains.Annotations;
using TrollsModel.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton to manage all game achievements.
/// </summary>
public class Achievements : Singleton<Achievements>
{
    public static event Action<AchievementLevelRule> AchievementCompleted;
    /// <summary>
    /// Raised from UpdateFromServer after a server record shows a higher collected level; the
    /// argument is CurrentLevelRule, which already reflects the new collected level.
    /// </summary>
    public static event Action<AchievementLevelRule> AchievementCollected;

    /// <summary>
    /// Per-rule state: CurrentLevel and Progress are computed locally, while DbAchievement carries
    /// the level the server has recorded as collected.
    /// </summary>
    public class Achievement : ILocalizedName, ILocalizedDesc
    {
        /// <summary>
        /// Written by UpdateAchievement and ranges from 0 to 3; when levels are reached but not
        /// collected, it is capped at CollectedLevel + 1, so levels can be collected only one at a
        /// time.
        /// </summary>
        public int CurrentLevel;
        /// <summary>
        /// Fraction from 0 to 1 toward the level being tracked; UpdateAchievement forces it to 1
        /// whenever a reached level is waiting to be collected.
        /// </summary>
        public float Progress;

        public Achievement(AchievementRule achievementRule)
        {
            AchievementRule = achievementRule;
        }

        public DbAchievement DbAchievement { get; set; }
        public AchievementRule AchievementRule { get; private set; }
        public string NameLocalizationKey
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.NameLocalizationKey : AchievementRule.NameLocalizationKey; }
            // Setting has no effect; the key is always derived from the current level rule, or
            // from the achievement rule when there is no level rule.
            set { }
        }
        public string DescLocalizationKey
        {
            get { return CurrentLevelRule != null ? CurrentLevelRule.DescLocalizationKey : AchievementRule.DescLocalizationKey; }
            set { }
        }
        /// <summary>
        /// Target count of the level at index CollectedLevel, which is the next level to earn or
        /// collect.
        /// </summary>
        public int Count { get { return CurrentLevelRule != null ? CurrentLevelRule.Count : 0; } }
        public int MinLevel { get { return CurrentLevelRule != null ? CurrentLevelRule.MinLevel : 0; } }
        public int CollectedLevel { get { return DbAchievement != null ? DbAchievement.Level : 0; } }
        /// <summary>
        /// True when a level has been reached beyond the one the server recorded, bounded by the
        /// three levels a rule has.
        /// </summary>
        public bool Collectable { get { return CollectedLevel < CurrentLevel && CurrentLevel <= 3; } }
        /// <summary>
        /// Compares against 1 within epsilon; UpdateAchievement assigns exactly 1f when a level is
        /// pending, so pending levels satisfy this check.
        /// </summary>
        public bool Finished { get { return Collectable && Mathf.Abs(Progress - 1f) < Mathf.Epsilon; } }

        public AchievementLevelRule CurrentLevelRule
        {
            get
            {
                if (AchievementRule == null)
                    return null;
                // Clamps the index so that a fully collected achievement keeps showing its last
                // level; for example, CollectedLevel 0 gives Levels[0] and CollectedLevel 3 with
                // three levels gives Levels[2].
                var i = Mathf.Min(CollectedLevel, AchievementRule.Levels.Count - 1);
                return AchievementRule.Levels[i];
            }
        }

        public string Name
        {
            get
            {
                return AchievementRule != null ? AchievementRule.Name : null;
            }
        }

        public override string ToString()
        {
            // Serializes only the server record, not the locally computed level or progress.
            return RestTools.ToJson(DbAchievement);
        }
    }

    /// <summary>
    /// Shared by all static members; entries are created in Start and reordered after each server
    /// update.
    /// </summary>
    public static List<Achievement> CurrentAchievements = new List<Achievement>();

    [UsedImplicitly]
    void Start()
    {
        // Entries start with level 0 and progress 0 until UpdateProgress or UpdateFromServer
        // recomputes them.
        foreach (var achievementRule in Rules.Achievements.Values)
        {
            CurrentAchievements.Add(new Achievement(achievementRule));
        }
    }

    /// <summary>
    /// With login set, the loop only attaches server records and raises no events, and every entry
    /// is recomputed afterwards. Otherwise only entries matched by a server record are recomputed
    /// and checked for a newly collected level.
    /// </summary>
    public static void UpdateFromServer(List<DbAchievement> serverAchievements, bool login = false)
    {
        var achievementCompleted = false;

        foreach (var serverAchievement in serverAchievements)
        {
            // Matches the server record by the rule's database id; records with no matching rule
            // are skipped.
            var achievement = CurrentAchievements.FirstOrDefault(status => status.AchievementRule.DbId == serverAchievement._id);

            if (achievement == null)
            {
                continue;
            }

            // Captured before the record is replaced, so the comparison below can detect a level
            // the server has just marked collected.
            var oldLevel = achievement.CollectedLevel;

            achievement.DbAchievement = serverAchievement;

            if (login)
                continue;

            UpdateAchievement(achievement);

            // Example: the old collected level is 1 and the server now reports 2; the event fires
            // with Levels[2] as CurrentLevelRule.
            if (achievement.CollectedLevel > oldLevel)
            {
                achievementCompleted = true;

                // report achievement 
                ReportAchievementToThirdParty(achievement.Name, achievement.CurrentLevel);
                if (AchievementCollected != null)
                    AchievementCollected(achievement.CurrentLevelRule);
            }
        }

        if (login)
        {
            foreach (var achievement in CurrentAchievements)
            {
                UpdateAchievement(achievement);
            }
        }

        // Re-sorting keeps collectable entries at the front, as described at
        // SortAchievementStatus.
        CurrentAchievements.Sort(SortAchievementStatus);

        if (achievementCompleted)
        {
            Singleton<Brimedor.Sound>.Instance.PlayAchievementCollect();
        }
    }

    public static void UpdateProgress()
    {
        foreach (var achievement in CurrentAchievements)
        {
            UpdateAchievement(achievement);
        }
    }

    public static bool AnyAchievementsCollectable
    {
        get
        {
            return CurrentAchievements.Any(achievement => achievement.Collectable);
        }
    }

    /// <summary>
    /// Counts three levels per rule, the same number UpdateAchievement requires.
    /// </summary>
    public static int TotalAchievementLevelCount
    {
        get
        {
            return Rules.Achievements.Count * 3;
        }
    }
    /// <summary>
    /// Adds up CurrentLevel rather than CollectedLevel, so levels that are reached but not yet
    /// collected are included.
    /// </summary>
    public static int CollectedAchievementLevelCount
    {
        get
        {
            var count = 0;
            foreach (var achievement in CurrentAchievements)
            {
                count += achievement.CurrentLevel;
            }
            return count;
        }
    }

    /// <summary>
    /// Matches by the rule's Name and returns the first match, or null when none matches.
    /// </summary>
    public static Achievement Get(string achievementName)
    {
        return CurrentAchievements.FirstOrDefault(status => status.Name == achievementName);
    }

    /// <summary>
    /// True only for the next level in order; for example, with level 1 collected, level 2 can be
    /// collectable but level 3 cannot, even if its target is met.
    /// </summary>
    public static bool IsCollectable(string achievementName, int achievementLevel)
    {
        var achievement = Get(achievementName);

        if (achievement == null)
        {
            Log.Error("Achievements", ErrorCode.AchievementNotFound, "Achievement '" + achievementName + "' not found.", null);

            return false;
        }

        return achievement.Collectable &&
            achievement.CollectedLevel == achievementLevel - 1;
    }

    public static bool IsCollected(string achievementName, int achievementLevel)
    {
        var achievement = Get(achievementName);

        if (achievement == null)
        {
            Log.Error("Achievements", ErrorCode.AchievementNotFound, "Achievement '" + achievementName + "' not found.", null);

            return false;
        }

        // Every level at or below the server's collected level counts as collected.
        return achievement.CollectedLevel >= achievementLevel;
    }

    /// <summary>
    /// Example: the statistics meet levels 1 and 2, so the index is 2, and nothing is collected
    /// yet, so CurrentLevel becomes 1 and Progress becomes 1. If two levels were already collected,
    /// CurrentLevel stays 2 and Progress holds the partial ratio toward level 3.
    /// </summary>
    static void UpdateAchievement(Achievement achievement)
    {
        var achievementRule = achievement.AchievementRule;

        int currentLevelIndex;
        float progress;
        // Runs before the checks below, and has its own level-count check that returns index 0 and
        // progress 0.
        FindCurrentLevelProgress(achievementRule, out currentLevelIndex, out progress);

        var name = achievementRule.Name;
        // An invalid rule returns early and leaves the previous CurrentLevel and Progress
        // unchanged.
        if (string.IsNullOrEmpty(name)) { Log.ErrorNullRef("Achievements", achievementRule + ".Name", null); return; }
        if (achievementRule.Levels == null || achievementRule.Levels.Count != 3) { Log.Error("Achievements", ErrorCode.InvalidAchievementLevels, "Achievements." + name + ".Levels.Count must be 3.", null); return; }

        var collectedLevel = achievement.CollectedLevel;
        if (collectedLevel < currentLevelIndex)
        {
            progress = 1f;
            currentLevelIndex = collectedLevel + 1;
        }

        achievement.CurrentLevel = currentLevelIndex;
        achievement.Progress = progress;
    }

    /// <summary>
    /// Outputs the index of the first level whose target is not met, together with its progress;
    /// when every level is met, the index equals the level count and progress is 1.
    /// </summary>
    static void FindCurrentLevelProgress(AchievementRule achievementRule, out int currentLevelIndex, out float progress)
    {
        var levels = achievementRule.Levels;
        if (levels == null || levels.Count < 3) { Log.Error("Achievements", ErrorCode.InvalidAchievementLevels, "Achievements." + achievementRule.Name + ".Levels.Count must be 3.", null); currentLevelIndex = 0; progress = 0f; return; }

        // The loop variable is the out parameter itself, so an early return reports the index of
        // the level being examined.
        for (currentLevelIndex = 0; currentLevelIndex < levels.Count; currentLevelIndex++)
        {
            var levelRule = levels[currentLevelIndex];

            switch (achievementRule.Type)
            {
                case AchievementType.CampaignChapter_Completed: progress = CampaignChapterProgress(achievementRule, levelRule); break;
                case AchievementType.Currency_Gathered_Gems: progress = CurrencyGatheredProgress(achievementRule, levelRule); break;
                case AchievementType.Currency_Gathered_Gold: progress = CurrencyGatheredProgress(achievementRule, levelRule); break;
                case AchievementType.Currency_Gathered_Supply: progress = CurrencyGatheredProgress(achievementRule, levelRule); break;
                case AchievementType.LevelType_CompleteCount: progress = LevelTypeWinCountProgress(achievementRule, levelRule); break;
                case AchievementType.Upgrade_MaxLevel: progress = MaxUpgradeLevelProgress(achievementRule, levelRule); break;
                case AchievementType.Player_Level: progress = PlayerLevelProgress(achievementRule, levelRule); break;
                case AchievementType.Upgrade_Level: progress = UpgradeLevelProgress(achievementRule, levelRule); break;
                case AchievementType.Upgrade_TypeLevels: progress = UpgradeTypeLevelCountProgress(achievementRule, levelRule); break;
                case AchievementType.Upgrade_TotalLevels: progress = UpgradeCountProgress(achievementRule, levelRule); break;
                case AchievementType.Unit_PlaceCount: progress = UnitPlaceCountProgress(achievementRule, levelRule); break;
                case AchievementType.Spell_TypeCastCount: progress = SpellTypeCastCountProgress(achievementRule, levelRule); break;
                case AchievementType.VikingKillCount: progress = VikingKillCountProgress(achievementRule, levelRule); break;
                // An unhandled type returns during the first pass with index 0 and progress 0.
                default: { progress = 0f; return; }
            }

            // Stops at the first unmet level, so later levels are never evaluated; each level's
            // target is checked against the same running statistic.
            if (progress < 1f)
            {
                return;
            }
        }

        currentLevelIndex = achievementRule.Levels.Count;
        progress = 1f;
    }

    /// <summary>
    /// A count at or above the target gives 1; otherwise the result is the ratio, so a target of 50
    /// with a count of 20 gives 0.4.
    /// </summary>
    static float Progress(AchievementLevelRule levelRule, long count)
    {
        return levelRule.Count <= count ?
            1f :
            (float)count / levelRule.Count;
    }

    static float MaxUpgradeLevelProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        // Uses the highest level among upgrades of the rule's upgrade type.
        var count = Upgrades.Instance.MaxUpgradeLevel(achievementRule.UpgradeType);
        return Progress(levelRule, count);
    }

    static float UpgradeLevelProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        var upgrade = Upgrades.Instance.Upgrade(achievementRule.UpgradeName);
        if (upgrade == null)
            return 0f;

        var count = upgrade.Level;
        return Progress(levelRule, count);
    }

    static float UpgradeCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        // Adds the levels of every current upgrade whose type matches the rule.
        var count = Upgrades.CurrentUpgrades.Where(upgrade => upgrade.Type == achievementRule.UpgradeType).Sum(upgrade => upgrade.Level);
        return Progress(levelRule, count);
    }

    static float UpgradeTypeLevelCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        // Counts upgrades of the type that are at or above this level's MinLevel, so each of the
        // three levels can require a different minimum.
        var count = Upgrades.Instance.UpgradeTypeMinLevelCount(achievementRule.UpgradeType, levelRule.MinLevel);
        return Progress(levelRule, count);
    }

    /// <summary>
    /// Measures total currency gained for the rule's currency.
    /// </summary>
    static float CurrencyGainedProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        var count = Currencies.Gained(achievementRule.Currency);
        return Progress(levelRule, count);
    }
    static float CurrencyGatheredProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        var count = Currencies.Gathered(achievementRule.Currency);
        return Progress(levelRule, count);
    }
    /// <summary>
    /// Measures currency purchased for the rule's currency.
    /// </summary>
    static float CurrencyPurchaseProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        var count = Currencies.Purchased(achievementRule.Currency);
        return Progress(levelRule, count);
    }

    static float LevelTypeWinCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        // Counts wins recorded for the rule's level type.
        var count = GameProgress.LevelTypeWinCounts.TryGetValue(achievementRule.LevelType);
        return Progress(levelRule, count);
    }

    static float UnitPlaceCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        if (achievementRule == null) { Log.WarnNullRef("Achievements", "AchievementRule", null); return 0f; }

        var unitName = achievementRule.UnitName;
        // A rule without a unit name yields progress 0 at every level, so it never advances.
        if (string.IsNullOrEmpty(unitName))
        {
            return 0f;
        }

        var count = GameProgress.UnitPlaceCounts.TryGetValue(unitName);
        return Progress(levelRule, count);
    }

    static float PlayerLevelProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        // Uses the player's experience level directly as the count, ignoring the rule's own
        // fields.
        var count = Experience.Level;
        return Progress(levelRule, count);
    }

    static float SpellTypeCastCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        var spellName = achievementRule.SpellName;
        // A rule without a spell name yields progress 0 at every level.
        if (string.IsNullOrEmpty(spellName))
        {
            return 0f;
        }

        var count = GameProgress.SpellCastCounts.TryGetValue(spellName);
        return Progress(levelRule, count);
    }

    static float VikingKillCountProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        var vikingName = achievementRule.UnitName;
        // if viking name is not defined in rule, achievement is met if
        // any viking is killed
        if (string.IsNullOrEmpty(vikingName))
        {
            // The player has killed a viking unit of any type
            var anyVikingKillCount = Singleton<GameProgress>.Instance.Data.VikingKillCounts.Values.Sum();
            return Progress(levelRule, anyVikingKillCount);
        }

        // otherwise, check if a specific viking was killed
        var count = Singleton<GameProgress>.Instance.Data.VikingKillCounts.TryGetValue(vikingName);
        return Progress(levelRule, count);
    }

    static float CampaignChapterProgress(AchievementRule achievementRule, AchievementLevelRule levelRule)
    {
        var campaignName = achievementRule.CampaignName;
        if (string.IsNullOrEmpty(campaignName))
            return 0f;

        var campaign = Rules.Campaigns.TryGetValue(campaignName);
        if (campaign == null)
            return 0f;

        // A chapter counts as completed when the last level in its LevelNames is completed; for
        // example, 2 finished chapters against a target of 3 gives about 0.67.
        var count = campaign.Chapters.Count(chapterRule => Levels.IsCompleted(chapterRule.LevelNames.Last()));

        return Progress(levelRule, count);

    }

    /// <summary>
    /// Does nothing unless a level is pending; it sends the rule's DbId to the server without a
    /// callback and does not change local state itself.
    /// </summary>
    public void Collect(Achievement achievement)
    {
        if (!achievement.Collectable)
            return;

        LoginServer.Execute("Achievements/Collect", new AchievementRequest {AchievementId = achievement.AchievementRule.DbId}, null);
    }

    static void ReportAchievementToThirdParty(string achievementName, int achievementLevel)
    {
    }

    /// <summary>
    /// Returns the reward of the level at index CollectedLevel, meaning the next one to collect, in
    /// priority order gems, gold, supply. For example, a level with 0 gems and 100 gold yields Gold
    /// 100.
    /// </summary>
    public static CurrencyValue AchievementCurrency(Achievement achievement)
    {
        if (achievement == null)
            return CurrencyValue.None;

        var achievementLevel = achievement.CurrentLevelRule;
        if (achievementLevel == null)
            return CurrencyValue.None;

        if (achievementLevel.Gems > 0)
            return new CurrencyValue(Currency.Gems, achievementLevel.Gems);

        if (achievementLevel.Gold > 0)
            return new CurrencyValue(Currency.Gold, achievementLevel.Gold);

        if (achievementLevel.Supply > 0)
            return new CurrencyValue(Currency.Supply, achievementLevel.Supply);

        return CurrencyValue.None;
    }

	// used to sort: collectable first, then unfinished before fully collected, then by progress and sort order
	public static int SortAchievementStatus(Achievement x, Achievement y)
	{
        // Null entries or entries without a rule sort after all others.
        if (x == null || x.AchievementRule == null)
            return 1;
        if (y == null || y.AchievementRule == null)
            return -1;
        if (x.Collectable && !y.Collectable)
            return -1;
        if (!x.Collectable && y.Collectable)
            return 1;
        // A CollectedLevel of 3 means all three levels are collected; these entries go behind
        // partly collected ones.
        if (x.CollectedLevel < 3 && y.CollectedLevel == 3)
            return -1;
        if (x.CollectedLevel == 3 && y.CollectedLevel < 3)
            return 1;
        // Higher progress sorts first; ties fall back to the rule's SortOrder in ascending order.
        if (x.Progress > y.Progress)
            return -1;
        if (x.Progress < y.Progress)
            return 1;
        return x.AchievementRule.SortOrder.CompareTo(y.AchievementRule.SortOrder);
	}
}
