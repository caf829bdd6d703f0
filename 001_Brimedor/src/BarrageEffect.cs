/*
 * Drives a duration effect's ticks. Each Step fires the rule once, alternating between a random
 * field position and the leftmost viking not yet in hitUnits. It starts with the viking, since
 * targetRandom begins false. Once every viking has been hit, the list is cleared and the search
 * repeats; with no viking at all, the shot falls back to a random position.
 */
using System.Collections.Generic;
using TrollsModel.Rules;

/// <summary>
/// A Barrage effect alternates between a random position and the leftmost viking not hit yet
/// </summary>
public class BarrageEffect : IEffectLogic
{
    private bool targetRandom;

    /// <summary>
    /// Vikings already struck this cycle; the list is passed to the matcher so the search skips
    /// them.
    /// </summary>
    private readonly List<Unit> hitUnits = new List<Unit>();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="state">Duration state</param>
    public BarrageEffect(DurationEffect state)
    {
        State = state;
    }

    private DurationEffect State { get; set; }

    public void Step()
    {
        if (targetRandom)
        {
            GameEffects.Instance.ApplyEffect(
                State.Source, new PositionEffectTarget(Stage.Instance.Field.RandomValue), State.EffectRule, true);
        }
        else
        {
            var matcher = new UnitSideMatcher(UnitSide.Vikings, TargetingSelectionType.Leftmost, null, hitUnits);
            var target = Stage.Instance.Registry.FindLeftmostViking(matcher);

            if (target != null)
            {
                hitUnits.Add(target);
                GameEffects.Instance.ApplyEffect(State.Source, target.Target, State.EffectRule, true);
            }
            else
            {
                hitUnits.Clear();
                target = Stage.Instance.Registry.FindLeftmostViking(matcher);
                if (target != null)
                {
                    hitUnits.Add(target);
                    GameEffects.Instance.ApplyEffect(State.Source, target.Target, State.EffectRule, true);
                }
                else
                {
                    GameEffects.Instance.ApplyEffect(
                        State.Source, new PositionEffectTarget(Stage.Instance.Field.RandomValue), State.EffectRule, true);
                }
            }
        }

        // Flips on every path, so a fallback random shot still counts as the viking turn.
        targetRandom = !targetRandom;
    }
}
