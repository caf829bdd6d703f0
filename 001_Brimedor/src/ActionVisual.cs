using UnityEngine;

/// <summary>
/// Plays one clip on the unit's animation for each action of its ability.
/// </summary>
public class ActionVisual : Visual
{
    public AnimationClip Clip;

    [SerializeField]
    private PausableAnimation pausableAnimation;

    public PausableAnimation PausableAnimation
    {
        get { return pausableAnimation; }
    }

    public override void Awake()
    {
        base.Awake();
        if (pausableAnimation == null)
        {
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    public override void DoAction(Ability ability)
    {
        if (pausableAnimation != null && Clip != null)
        {
            pausableAnimation.Play(Clip, TimeScale);
        }
    }
}
