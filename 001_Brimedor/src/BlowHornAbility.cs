/// <summary>
/// The blow horn ability
/// </summary>
public class BlowHornAbility : Ability
{
    /// <summary>
    /// Removes itself after one use.
    /// </summary>
    protected override void DoAction()
    {
        base.DoAction();
        Unit.AI.RemoveAbility(this);
    }
}
