/*
 * Applies the rule's effects to a freshly found target, then finishes at once. When the rule has a
 * While condition, it instead polls that condition every frame and finishes once it turns false.
 */
using System.Collections;
using TrollsModel.Rules;

/// <summary>
/// The default ability
/// </summary>
public class DefaultAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        // No targeting rule means no target is needed.
        return (Rule.Targeting == null || HasTarget()) && base.IsValid(args);
    }

    protected override void DoAction()
    {
        base.DoAction();
        GameEffects.Instance.ApplyEffects(Unit.Source, FindTarget(), Rule.Effects);

        if (Rule.While == null)
        {
            OnFinishedAction();
        }
        else
        {
            StartPausableCoroutine(WaitWhile());
        }
    }

    private IEnumerator WaitWhile()
    {
        while (CheckCondition(Rule.While))
        {
            yield return null;
        }
        OnFinishedAction();
    }
}
