/// <summary>
/// Pausable behaviour whose PausableUpdate runs from Update on unpaused frames only.
/// </summary>
public class PausableBehaviour : PausableCoroutineBehaviour
{
    protected virtual void Update()
    {
        if (!IsPaused)
        {
            PausableUpdate();
        }
    }

    protected virtual void PausableUpdate()
    {
    }
}
