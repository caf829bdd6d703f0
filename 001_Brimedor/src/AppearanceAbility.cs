/*
 * Always valid; its action waits one frame, signals that it has finished, then removes the ability
 * from its unit's AI.
 */
using System.Collections;

/// <summary>
/// The appearance ability
/// </summary>
public class AppearanceAbility : Ability
{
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
        Unit.AI.RemoveAbility(this);
    }
}
