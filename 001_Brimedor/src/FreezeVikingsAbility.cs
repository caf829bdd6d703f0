/// <summary>
/// A freeze vikings ability
/// </summary>
public class FreezeVikingsAbility : Ability
{
    /// <summary>
    /// Always valid, and skips the base checks.
    /// </summary>
    public override bool IsValid(AbilityArgs args)
    {
        return true;
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
