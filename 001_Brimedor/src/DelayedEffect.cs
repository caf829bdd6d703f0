/*
 * Counts down the rule's Delay using the frame time passed to Update. Once the timer is zero or
 * below, it hands source, target and rule to GameEffects.ApplyDelayedEffect.
 */
using TrollsModel.Rules;

/// <summary>
/// An effect which will be applied after a certain delay
/// </summary>
public class DelayedEffect
{
    public DelayedEffect(IEffectSource source, IEffectTarget target, ITimedRule rule)
    {
        Rule = rule;
        Source = source;
        Target = target;
        DelayTimer = rule.Delay;
    }

    public bool Expired
    {
        get { return DelayTimer <= 0; }
    }

    private IEffectSource Source { get; set; }

    private IEffectTarget Target { get; set; }

    private ITimedRule Rule { get; set; }

    private float DelayTimer { get; set; }

    public void Update(float deltaTime)
    {
        DelayTimer -= deltaTime;
        // An expired effect applies again on every further Update, so its owner has to drop it
        // after the frame in which it expires.
        if (!Expired)
        {
            return;
        }

        GameEffects.Instance.ApplyDelayedEffect(Source, Target, Rule);
    }

    public override string ToString()
    {
        return Rule + "_" + DelayTimer;
    }
}
