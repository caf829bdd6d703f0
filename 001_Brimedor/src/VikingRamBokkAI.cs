/*
 * Viking with a ram attack and a knockback; its melee attack is looked up and then removed at
 * start. In the Normal state, Advance casts knockback directly whenever it is ready and valid,
 * then runs the base AI.
 */
using System.Collections;
using UnityEngine;

public class VikingRamBokkAI : VikingAI
{
    public string RamAttackTag;
    public string MeleeAttackTag;
    public string KnockbackTag;
    
    private Ability ramAttack;
    private Ability meleeAttack;
    private Ability knockback;
    private AIState state;
    protected override void Start()
    {
        base.Start();
        ramAttack = GetAbility(RamAttackTag);
        meleeAttack = GetAbility(MeleeAttackTag);
        knockback = GetAbility(KnockbackTag);
        RemoveAbility(meleeAttack);
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Normal:
                // IsValid checks the rule condition, that the unit's cell is on the stage and that
                // the unit stands at a whole-number height. Cast would ignore the call anyway
                // while the ability is not ready.
                if (knockback.IsReady && knockback.IsValid())
                    knockback.Cast();
                break;
            case AIState.Transition:
                break;
            case AIState.Melee:
                break;
        }

        base.Advance();
    }

    private IEnumerator SwitchState()
    {
        state = AIState.Transition;
        while (Unit.Locked || Unit.Stunned)
            yield return null;

        Unit.Lock();
        RemoveAbility(ramAttack);
        RemoveAbility(knockback);
        yield return StartPausableCoroutine(GetComponentInChildren<ToMeleeVisual>().SwitchState());
        AddAbility(meleeAttack);
        Unit.UnLock();
        state = AIState.Melee;
    }

    private enum AIState
    {
        Normal,
        Transition,
        Melee
    }
}
