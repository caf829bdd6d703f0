using System.Collections;
using Brimedor;

/// <summary>
/// Ends a level the player gave up: tells the level-ended listeners, then goes back to the level's
/// campaign map (the village for a level outside a campaign), unless skipScreen is set.
/// </summary>
public class LevelSurrender : Singleton<LevelSurrender>
{
    public IEnumerator Do(bool skipScreen)
    {
        Stage.NotifyLevelGameplayEnded(LevelEndType.Surrender);
        Stage.NotifyLevelEnded(LevelEndType.Surrender);

        if (skipScreen)
        {
            yield break;
        }

        var campaign = Levels.IsCampaignLevel(Stage.Instance.LevelRule) ? Levels.GetCampaign(Stage.Instance.LevelRule) : null;
        if (campaign != null)
        {
            yield return SceneService.LoadCampaign(this, campaign);
        }
        else
        {
            yield return SceneService.LoadVillage(this);
        }
    }
}
