/// <summary>
/// A buff ability
/// </summary>
public class BuffAbility : Ability
{
    public override bool IsValid(AbilityArgs args)
    {
        return base.IsValid(args) && IsReady;
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
