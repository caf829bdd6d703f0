using System.Collections;
using Brimedor;

/// <summary>
/// Ends a lost level: tells the level-ended listeners, then shows the defeat panel, unless
/// skipPanel is set.
/// </summary>
public class LevelDefeat : Singleton<LevelDefeat>
{
    public IEnumerator Do(bool skipPanel)
    {
        Stage.NotifyLevelGameplayEnded(LevelEndType.Defeat);
        Stage.NotifyLevelEnded(LevelEndType.Defeat);

        if (!skipPanel)
        {
            yield return SceneService.LoadDefeatPanel(this);
        }
    }
}
