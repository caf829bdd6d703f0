/*
 * Ability whose action waits one frame in a pausable coroutine and then reports finished through
 * OnFinishedAction.
 */
using System.Collections;

public class HideBehindAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        return false;
    }

    protected override void DoAction()
    {
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        yield return null;
        OnFinishedAction();
    }
}
