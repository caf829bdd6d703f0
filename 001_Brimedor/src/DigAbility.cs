/// <summary>
/// A dig ability
/// </summary>
public class DigAbility : Ability
{
    protected override void DoCast()
    {
        base.DoCast();
    }

    protected override void DoAction()
    {
        base.DoAction();
        Unit.Hidden = true;
    }
}
