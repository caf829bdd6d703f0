/*
 * Ability that is always valid. Its action only waits one frame in a pausable coroutine before
 * calling OnFinishedAction, and interrupting is left to the base class.
 */
using System.Collections;

public class GimpShowOffAbility : Ability
{
    private enum State
    {
        Start,
        Move,
        Kill,
        Finished
    }

    public override bool IsValid(AbilityArgs args)
    {
        return true;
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

    protected override void DoInterrupt()
    {
        base.DoInterrupt();
    }
}
