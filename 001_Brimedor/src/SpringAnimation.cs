/*
 * Plays an activate clip and then an arm clip on a spring's Animation when OnSpring is called,
 * crossfading between them. The running flag ignores further calls until both clips have finished.
 */
using System;
using System.Collections;

using UnityEngine;
using Object = UnityEngine.Object;

public class SpringAnimation : PausableCoroutineBehaviour
{
    public Animation SpringObject;
    public AnimationClip ActivateClip;
    public AnimationClip ArmClip;

    bool running;

    Animation springAnimation;

    public override void Awake()
    {
        base.Awake();

        springAnimation = SpringObject.GetComponent<Animation>();
    }

    void OnSpring()
    {
        if (!running) StartCoroutine(OnStartPlaySpring());
    }

    IEnumerator OnStartPlaySpring()
    {
        running = true;

        SetClip(ActivateClip);
        yield return new WaitForSeconds(ActivateClip.length);

        SetClip(ArmClip);
        yield return new WaitForSeconds(ArmClip.length);

        running = false;
    }

    public void SetClip(AnimationClip clip)
    {
        // The clip must exist in the Animation component; otherwise the indexer returns null and
        // this line throws.
        springAnimation[clip.name].layer = 0;
        springAnimation.CrossFade(clip.name);
    }
}
