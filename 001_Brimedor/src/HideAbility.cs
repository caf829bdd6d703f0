/*
 * Ability valid only when the base checks pass and a target exists. It sets its unit Hidden on
 * cast, then clears the flag one frame into the action coroutine and reports finished.
 */
using System.Collections;

public class HideAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }
        return HasTarget();
    }

    protected override void DoCast()
    {
        base.DoCast();
        Unit.Hidden = true;
    }

    protected override void DoAction()
    {
        base.DoAction();

        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        yield return null;
        Unit.Hidden = false;
        OnFinishedAction();
    }
}
