/*
 * Switches a unit's look from ranged to melee. Awake shows only the ranged renderers. The
 * SwitchState coroutine shows the melee and switch renderers, plays a sound and the switch clip,
 * and can hide some renderers partway through. It then hides the switch renderers and swaps the
 * idle, walk and death clips on sibling components to their melee versions.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ToMeleeVisual : Visual {
    public AnimationClip Clip;

    public AnimationClip MeleeIdle;
    public AnimationClip MeleeWalk;
    public AnimationClip MeleeDie;

    public List<Renderer> RangedRenderers;
    public List<Renderer> MeleeRenderers;
    public List<Renderer> SwitchRenderers;
    public List<Renderer> HideRenderers;

    public float MeleeWalkAnimatedSpeed;

    public float HideDelay;

    [Audio]
    public string audioItemName = "sfx_generic/sword_draw";

    [SerializeField]
    PausableAnimation pausableAnimation;

    public override void Awake() {
        base.Awake();

        ToggleRenders(SwitchRenderers, false, "SwitchRenderers");
        ToggleRenders(MeleeRenderers, false, "MeleeRenderers");
        ToggleRenders(RangedRenderers, true, "RangedRenderers");

        // Falls back to a sibling PausableAnimation after a warning when none is assigned.
        if (pausableAnimation == null) {
            Log.WarnNullRef("Anim", "pausableAnimation", this);
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    /// <summary>
    /// Null entries are logged and skipped; the list itself must not be null.
    /// </summary>
    void ToggleRenders(List<Renderer> rends, bool toggle, string name) {
        for (int i = 0; i < rends.Count; i++) {
            var r = rends[i];
            if (r == null) {
                Log.ErrorNullRef("Anim", name + "[" + i + "]", this);
                continue;
            }
            r.enabled = toggle;
        }
    }

    public IEnumerator SwitchState() {
        ToggleRenders(RangedRenderers, false, "RangedRenderers");
        ToggleRenders(MeleeRenderers, true, "MeleeRenderers");
        ToggleRenders(SwitchRenderers, true, "SwitchRenderers");

        if (!string.IsNullOrEmpty(audioItemName)) {
            Brimedor.Sound.Instance.Play(audioItemName);
        }

        // With a delay, HideRenderers turn off after HideDelay and the rest of the clip length
        // follows: a 2 s clip with a 0.5 s delay waits 0.5 s, then 1.5 s. Without a delay the wait
        // is divided by TimeScale, so a 2 s clip at TimeScale 2 waits 1 s.
        if (HideDelay > 0) {
            pausableAnimation.Play(Clip, TimeScale);
            yield return WaitForSeconds(HideDelay);
            ToggleRenders(HideRenderers, false, "HideRenderers");
            yield return WaitForSeconds(Mathf.Max(Clip.length - HideDelay, 0));
        }
        else {
            pausableAnimation.Play(Clip, TimeScale);
            yield return WaitForSeconds(Clip.length / TimeScale);
        }

        ToggleRenders(SwitchRenderers, false, "SwitchRenderers");
        // MoveVisual and DeathAnimation must be on the same object; otherwise these lookups return
        // null and the lines throw.
        GetComponent<PausableAnimation>().Idle = MeleeIdle;
        MoveVisual moveVisual = GetComponent<MoveVisual>();
        moveVisual.Clip = MeleeWalk;
        if (MeleeWalkAnimatedSpeed > 0) {
            moveVisual.AnimatedSpeed = MeleeWalkAnimatedSpeed;
        }
        GetComponent<DeathAnimation>().UnitSettings.PausableAnimation.DeathClip = MeleeDie;
    }
}
