using System.Collections;
using Brimedor;

/// <summary>
/// Ends a won level: tells the level-ended listeners, then shows the victory panel with the stars
/// and the trolls lost, unless skipPanel is set.
/// </summary>
public class LevelVictory : Singleton<LevelVictory>
{
    public IEnumerator Do(int stars, int trollsLost, bool skipPanel)
    {
        Stage.NotifyLevelGameplayEnded(LevelEndType.Victory);
        Stage.NotifyLevelEnded(LevelEndType.Victory);

        if (!skipPanel)
        {
            yield return SceneService.LoadVictoryPanel(this, stars, trollsLost);
        }
    }
}
