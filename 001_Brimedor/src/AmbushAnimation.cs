/*
 * Shows EyesOff on the unit's child UnitSettings from Start. On request, a pausable coroutine
 * plays Idle for Duration seconds and then returns to EyesOff.
 */
using System.Collections;
using UnityEngine;

public class AmbushAnimation : PausableCoroutineBehaviour
{
    public const float Duration = 5f;
    public AnimationClip Idle;
    public AnimationClip EyesOff;

    [System.NonSerialized]
    private UnitSettings settings;

    public UnitSettings Settings
    {
        get { return settings; }
        set { settings = value; }
    }

    private void Start()
    {
        Settings = GetComponentInChildren<UnitSettings>();
        Settings.PlayAnimation(EyesOff, 0f);
    }

    private void StartAmbushAnimation(float delay)
    {
        StartPausableCoroutine(DoAmbushAnimation(delay));
    }

    private IEnumerator DoAmbushAnimation(float delay)
    {
        // The delay marks when Idle ends, so Duration comes off first: a delay of 8 waits 3
        // seconds, and a delay of 5 or less plays Idle at once.
        delay -= Duration;

        if (delay > Mathf.Epsilon)
        {
            yield return WaitForSeconds(delay);
        }

        if (Settings != null)
        {
            Settings.PlayAnimation(Idle, 0f);
            yield return WaitForSeconds(Duration);
            Settings.PlayAnimation(EyesOff, 0f);
        }
    }
}
