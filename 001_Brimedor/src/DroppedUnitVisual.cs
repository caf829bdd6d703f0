/*
 * A visual whose Drop coroutine plays the dropped clip once, waits for its length, then makes
 * droppedIdle the idle animation. Without a dropped clip it ends at once and leaves the idle
 * unchanged.
 */
using System.Collections;
using UnityEngine;

public class DroppedUnitVisual : Visual
{
    [SerializeField]
    private PausableAnimation pausableAnimation;
    [SerializeField]
    private AnimationClip droppedClip;
    [SerializeField]
    private AnimationClip droppedIdle;
    
    public override void Awake()
    {
        base.Awake();
        if (pausableAnimation == null)
        {
            Log.WarnNullRef("Anim", "pausableAnimation", this);
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    public IEnumerator Drop()
	{
		if (droppedClip == null)
		{
			yield break;
		}
		pausableAnimation.Play(droppedClip, 1f, false, 0f);
		yield return WaitForSeconds(droppedClip.length);
		pausableAnimation.Idle = droppedIdle;
	}
}
