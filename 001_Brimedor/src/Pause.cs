using UnityEngine;

/// <summary>
/// Counts the pauses in force; while the count is above zero every pausable behaviour stands still.
/// </summary>
public class Pause : PausableSingleton<Pause>
{
    private int pauseCount;

    public int PauseCount
    {
        get { return pauseCount; }
        set { pauseCount = Mathf.Max(0, value); }
    }

    /// <summary>
    /// Adds a pause; with notify, every pausable behaviour is told through OnPaused.
    /// </summary>
    public void StartPause(bool notify)
    {
        PauseCount++;
        if (notify)
        {
            foreach (var behaviour in FindObjectsOfType<PausableCoroutineBehaviour>())
            {
                behaviour.SendPaused();
            }
        }
    }

    /// <summary>
    /// Removes one pause, or with all every pause in force.
    /// </summary>
    public void StopPause(bool all)
    {
        PauseCount = all ? 0 : PauseCount - 1;
    }
}
