/*
 * Applies an effect rule repeatedly, once per TickDuration, until its tick budget is spent; a
 * Barrage logic can replace the plain application to Target.
 */
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// A effect which is applied periodically for a certain duration
/// </summary>
public class DurationEffect
{
    public DurationEffect(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        var durationRule = effectRule.Duration;
        Source = source;
        Target = target;
        EffectRule = effectRule;

        // With an initial delay, the first tick waits that long and all Ticks (at least 1) fire
        // here. For example, delay 0.5, Ticks 3 and TickDuration 1 fire at 0.5, 1.5 and 2.5.
        // Without a delay, Ticks - 1 remain, so Ticks 3 gives two applications through Update.
        if (durationRule.InitialDelay > 0)
        {
            TickTimer = durationRule.InitialDelay;
            TicksRemaining = Mathf.Max(1, durationRule.Ticks);
        }
        else
        {
            TickTimer = durationRule.TickDuration;
            TicksRemaining = durationRule.Ticks - 1;
        }

        if (!string.IsNullOrEmpty(durationRule.Logic) && durationRule.Logic == "Barrage")
        {
            Logic = new BarrageEffect(this);
        }
    }

    public bool Expired
    {
        get { return TicksRemaining <= 0; }
    }

    public IEffectSource Source { get; private set; }

    public IEffectTarget Target { get; private set; }

    public ApplyEffectRule EffectRule { get; private set; }

    private float TickTimer { get; set; }

    private int TicksRemaining { get; set; }

    private IEffectLogic Logic { get; set; }

    /// <summary>
    /// Updates this instance.
    /// </summary>
    public void Update()
    {
        TickTimer -= Time.deltaTime;
        if (TickTimer > 0)
        {
            return;
        }

        // Adding the duration keeps any overshoot, so later ticks do not drift, though at most one
        // tick fires per frame.
        TickTimer += EffectRule.Duration.TickDuration;
        TicksRemaining--;
        if (Logic != null)
        {
            Logic.Step();
        }
        else
        {
            GameEffects.Instance.ApplyEffect(Source, Target, EffectRule, true);
        }
    }
}
