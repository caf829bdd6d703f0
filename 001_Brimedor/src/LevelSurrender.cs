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

        if (!skipScreen)
        {
            yield return LevelVictoryPanel.LoadMap(this);
        }
    }
}
