using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behaviour whose pausable coroutines, WaitForSeconds and deltaTime stand still while it is paused
/// (Pause), stopped (Stopped) or while everything is paused (PauseAll). deltaTime follows Unity's
/// frame time scaled by GlobalTimeScale.
/// </summary>
public class PausableCoroutineBehaviour : BehaviourExt
{
    private static float globalTimeScale = 1f;
    private bool paused;

    public static float GlobalTimeScale { get { return globalTimeScale; } set { globalTimeScale = value; } }

    /// <summary>
    /// True while Pause counts a pause in force.
    /// </summary>
    public static bool PauseAll { get { return Singleton<Pause>.HasInstance() && Singleton<Pause>.Instance.PauseCount > 0; } }

    public bool Stopped { get; set; }

    protected bool IsPaused { get { return paused || Stopped || PauseAll; } }

    public float deltaTime { get { return IsPaused ? 0f : Time.deltaTime * GlobalTimeScale; } }

    public void Pause()
    {
        if (!paused)
        {
            paused = true;
            OnPaused();
        }
    }

    public void Resume()
    {
        paused = false;
    }

    protected virtual void OnPaused()
    {
    }

    internal void SendPaused()
    {
        OnPaused();
    }

    public Coroutine StartPausableCoroutine(IEnumerator routine)
    {
        return StartCoroutine(RunPausable(routine));
    }

    /// <summary>
    /// Waits the given seconds of this behaviour's pausable time.
    /// </summary>
    public IEnumerator WaitForSeconds(float seconds)
    {
        for (float time = 0f; time < seconds; time += deltaTime)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Steps the routine, and any IEnumerator it yields, only on unpaused frames; other yield
    /// instructions go to Unity as they are.
    /// </summary>
    private IEnumerator RunPausable(IEnumerator routine)
    {
        var stack = new Stack<IEnumerator>();
        stack.Push(routine);
        while (stack.Count > 0)
        {
            if (IsPaused)
            {
                yield return null;
                continue;
            }

            IEnumerator top = stack.Peek();
            if (!top.MoveNext())
            {
                stack.Pop();
                continue;
            }

            var nested = top.Current as IEnumerator;
            if (nested != null)
            {
                stack.Push(nested);
                continue;
            }
            yield return top.Current;
        }
    }
}
