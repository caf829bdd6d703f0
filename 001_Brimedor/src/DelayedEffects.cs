/*
 * Keeps the list of pending delayed effects, advances them each unpaused frame and removes those
 * that have fired. Add only queues into newDelayedEffects, which is merged at the start of the
 * next update, so effects added while the list is being walked never change it mid-loop. All
 * pending effects are dropped when a level ends.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel.Rules;

/// <summary>
/// Handles active delayed effects
/// </summary>
[UsedImplicitly]
public class DelayedEffects : PausableSingleton<DelayedEffects>
{
    private readonly List<DelayedEffect> delayedEffects = new List<DelayedEffect>();

    private readonly List<DelayedEffect> newDelayedEffects = new List<DelayedEffect>();

    private readonly List<DelayedEffect> expiredEffects = new List<DelayedEffect>();

    protected override void Initialize()
    {
        Stage.LevelEndedEvent += (_, __) => Clear();
    }

    private void Clear()
    {
        delayedEffects.Clear();
        newDelayedEffects.Clear();
    }

    protected override void PausableUpdate()
    {
        delayedEffects.AddRange(newDelayedEffects);
        newDelayedEffects.Clear();
        expiredEffects.Clear();

        for (var i = 0; i < delayedEffects.Count; i++)
        {
            UpdateEffect(delayedEffects[i]);
        }

        // Removal happens after the update loop so indices stay valid while iterating;
        // expiredEffects is reset at the start of each update.
        for (var i = 0; i < expiredEffects.Count; i++)
        {
            var effect = expiredEffects[i];
            delayedEffects.Remove(effect);
        }
    }

    private void UpdateEffect(DelayedEffect effect)
    {
        effect.Update(deltaTime);
        if (effect.Expired)
        {
            expiredEffects.Add(effect);
        }
    }
    
    public void Add(IEffectSource source, IEffectTarget target, ITimedRule rule)
    {
        newDelayedEffects.Add(new DelayedEffect(source, target, rule));
    }
}
