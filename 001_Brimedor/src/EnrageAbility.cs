/// <summary>
/// An enrage ability
/// </summary>
public class EnrageAbility : Ability
{
    /// <summary>
    /// Adds nothing beyond the base action.
    /// </summary>
    protected override void DoAction()
    {
        base.DoAction();
    }
}
