/*
 * Awards experience points for won levels, collected upgrades and collected achievements, reading
 * the amount per event type from the settings rule. Each award is added to the GameProgress total
 * before ExperienceGained is raised. Level is derived from that total.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class Experience : MonoBehaviour
{
    public static event Action<int> ExperienceGained;

    private void Start()
    {
        // The handlers are static, so each instance adds one round of awards until it is
        // destroyed.
        Stage.LevelEndedEvent += OnLevelEndedEvent;
        Upgrades.UpgradeCollected += OnUpgradeCollected;
        Achievements.AchievementCollected += OnAchievementCollected;
    }

    private void OnDestroy()
    {
        Stage.LevelEndedEvent -= OnLevelEndedEvent;
        Upgrades.UpgradeCollected -= OnUpgradeCollected;
        Achievements.AchievementCollected -= OnAchievementCollected;
    }

    /// <summary>
    /// Equals ceil((XP/1000)^0.8): 0 XP gives 0, 500 gives ceil(0.574) = 1, 1000 gives 1, 2000
    /// gives ceil(1.74) = 2.
    /// </summary>
    public static int Level
    {
        get { return Mathf.CeilToInt(Mathf.Pow(GameProgress.Experience, 0.8f) / Mathf.Pow(1000f, 0.8f)); }
    }

    public static int XP
    {
        get { return GameProgress.Experience; }
    }

    private static void OnAchievementCollected(AchievementLevelRule achievementLevelRule)
    {
        GainExperience(ExperienceEventType.Achievement);
    }

    private static void OnUpgradeCollected(Upgrade upgrade)
    {
        GainExperience(ExperienceEventType.Upgrade);
    }

    /// <summary>
    /// Only victories award experience; other level end types are ignored.
    /// </summary>
    private static void OnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
    {
        if (levelEndType == LevelEndType.Victory)
        {
            GainExperience(ExperienceEventType.Level);
        }
    }

    /// <summary>
    /// Missing settings or a missing experience table log an error and award nothing.
    /// </summary>
    private static void GainExperience(ExperienceEventType xpType)
    {
        var settingsRule = Rules.Settings;
        if (settingsRule == null)
        {
            Log.ErrorNullRef("Experience", "settingsRule", null);
            return;
        }

        Dictionary<ExperienceEventType, int> dictionary = settingsRule.Experience;
        if (dictionary == null)
        {
            Log.ErrorNullRef("Experience", "dictionary", null);
            return;
        }

        var gained = CollectionExtension.TryGetValue(dictionary, xpType);
        GameProgress.Experience += gained;
        // Listeners receive the amount just gained, not the new total.
        if (ExperienceGained != null)
        {
            ExperienceGained(gained);
        }
    }
}
