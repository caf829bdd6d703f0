/*
 * Viking that casts reincarnate with Index 1 on every tick below ReincarnateHealth, and again on
 * death. Cast ignores calls while the ability is not ready.
 */
using UnityEngine;

public class VikingStiltsAI : VikingAI
{
    public string ReincarnateTag;
    public float ReincarnateHealth;
    private Ability reincarnate;

    protected override void Start()
    {
        base.Start();
        reincarnate = GetAbility(ReincarnateTag);
    }

    protected override void Advance()
    {
        if (Unit.HealthPercent < ReincarnateHealth)
            reincarnate.Cast(new AbilityArgs {Index = 1});
        base.Advance();
    }

    public override void OnDie(DeathArgs args)
    {
        reincarnate.Cast(new AbilityArgs {Index = 1});
        base.OnDie(args);
    }
}
