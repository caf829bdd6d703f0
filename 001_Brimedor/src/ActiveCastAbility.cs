/// <summary>
/// An active cast ability
/// </summary>
public class ActiveCastAbility : Ability
{
    public override AbilityPriority Priority
    {
        get { return AbilityPriority.Slave; }
    }

    protected override void DoAction()
    {
        base.DoAction();
        // Runs the base action first, then applies every effect of the rule to the point in
        // Args.Position rather than to a unit.
        GameEffects.Instance.ApplyEffects(Unit.Source, new PositionEffectTarget(Args.Position), Rule.Effects);
    }
}
