/*
 * Owns the running duration effects, updates each one every unpaused frame, then drops those that
 * have used up their ticks. Add queues into newDurationEffects, which is merged only at the start
 * of the next update, so effects created while the list is being iterated are not added mid-loop.
 * The lists are cleared when a level ends.
 */
using System.Collections.Generic;
using TrollsModel.Rules;

/// <summary>
/// Handles the updating state of active duration effects
/// </summary>
public class DurationEffects : PausableSingleton<DurationEffects>
{
    private readonly List<DurationEffect> durationEffects = new List<DurationEffect>();
    private readonly List<DurationEffect> newDurationEffects = new List<DurationEffect>();
    private readonly List<DurationEffect> expiredEffects = new List<DurationEffect>();

    protected override void Initialize()
    {
        Stage.LevelEndedEvent += (_, __) => Clear();
    }

    private void Clear()
    {
        durationEffects.Clear();
        newDurationEffects.Clear();
    }

    protected override void PausableUpdate()
    {
        durationEffects.AddRange(newDurationEffects);
        newDurationEffects.Clear();
        expiredEffects.Clear();

        for (var i = 0; i < durationEffects.Count; i++)
        {
            var effect = durationEffects[i];
            effect.Update();
            if (effect.Expired)
            {
                expiredEffects.Add(effect);
            }
        }

        // Expired effects are removed after the loop so indices stay valid.
        for (var i = 0; i < expiredEffects.Count; i++)
        {
            var effect = expiredEffects[i];
            durationEffects.Remove(effect);
        }
    }

    public void Add(DurationEffect durationEffect)
    {
        newDurationEffects.Add(durationEffect);
    }
}
