/*
 * Attacks a found target, either once per action or, for continuous rules, repeatedly on a timer.
 * IsValid caches the target in a field, and DoAction then reuses or replaces it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// An attack ability
/// </summary>
public class AttackAbility : Ability
{
    /// <summary>
    /// The target
    /// </summary>
    private IEffectTarget target;
    
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        // A slave-priority ability on a Troll is valid without a search, which leaves the cached
        // target unchanged and possibly null.
        if (Priority == AbilityPriority.Slave && (Unit is Troll))
        {
            return true;
        }

        target = FindTarget();
        return target.HasTarget;
    }

    protected override void DoAction()
    {
        base.DoAction();

        if (Rule.Continuous)
        {
            StartPausableCoroutine(Action());
        }
        else
        {
            // With no cached target, or one bound to a unit, search again; a unit-less target is
            // kept unless a new search finds something.
            if (target == null || target.Unit != null)
            {
                target = FindTarget();
            }
            else
            {
                var newTarget = FindTarget();
                if (newTarget.HasTarget)
                {
                    target = newTarget;
                }
            }

            GameEffects.Instance.ApplyEffects(Unit.Source, target, Rule.Effects);
            OnFinishedAction();
        }
    }

    private IEnumerator Action()
    {
        target = FindTarget();

        var ticks = 1;
        var continuousTickCount = Mathf.Max(Rule.ContinuousTickCount, 1);
        while (!FinishedAction && target.HasTarget)
        {
            GameEffects.Instance.ApplyEffects(Unit.Source, target, Rule.Effects);
            yield return WaitForSeconds(Rule.ContinuousTickDuration);
            target = FindTarget();
            // The count is checked after each hit. So ContinuousTickCount 3 hits at ticks 1, 2 and
            // 3 and then breaks, and a count of 0 still hits once.
            if (ticks++ >= continuousTickCount)
            {
                break;
            }
        }

        OnFinishedAction();
    }
}
