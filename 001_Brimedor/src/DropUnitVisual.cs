/*
 * A visual whose DropAttachedUnit coroutine plays the drop clip once and ends after the clip's
 * length, so a caller can yield on it to wait for the animation.
 */
using System.Collections;
using UnityEngine;

public class DropUnitVisual : Visual
{
    [SerializeField]
    private PausableAnimation pausableAnimation;
    [SerializeField]
    private AnimationClip clip;
    
    public override void Awake()
    {
        base.Awake();
        if (pausableAnimation == null)
        {
            Log.WarnNullRef("Anim", "pausableAnimation", this);
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    private void Start()
    {

	}

    public IEnumerator DropAttachedUnit()
	{
		pausableAnimation.Play(clip, 1f, false, 0f);
		yield return WaitForSeconds(clip.length);
	}
}
