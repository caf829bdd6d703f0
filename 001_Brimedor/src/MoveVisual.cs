using UnityEngine;

/// <summary>
/// Steps the walk clip while the unit moves, at a playback speed matching its ground speed:
/// AnimatedSpeed is the distance one loop of the clip covers at the unit's scale of one.
/// </summary>
public class MoveVisual : Visual
{
    public AnimationClip Clip;
    public float AnimatedSpeed = 1f;

    [SerializeField]
    private PausableAnimation pausableAnimation;

    public float CachedScale { get; private set; }

    public override void Awake()
    {
        base.Awake();
        CachedScale = Mathf.Abs(Transform.localScale.y);
        if (pausableAnimation == null)
        {
            pausableAnimation = GetComponent<PausableAnimation>();
        }
    }

    public override void DoAction(Ability ability)
    {
        if (pausableAnimation == null || Clip == null || ability.Unit == null)
        {
            return;
        }

        var action = pausableAnimation.Step(Clip);
        action.Speed = ability.Unit.BaseSpeed * ability.MoveSpeedFactor / (AnimatedSpeed * CachedScale);
    }
}
