/*
 * Viking that starts with only its ranged attack and switches to melee once its removed melee
 * attack becomes valid.
 */
using System.Collections;
using UnityEngine;

public class VikingRangedAI : VikingAI
{
    public string RangedAttackTag;
    public string MeleeAttackTag;

    private AttackAbility rangedAttack;
    private Ability meleeAttack;
    private AIState state;

    protected override void Start()
    {
        base.Start();
        rangedAttack = ((AttackAbility) GetAbility(RangedAttackTag));
        meleeAttack = GetAbility(MeleeAttackTag);
        RemoveAbility(meleeAttack);
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Ranged:
                // The melee attack is outside the AI's ability set but can still be tested, so its
                // validity alone starts the switch.
                if (meleeAttack.IsValid())
                    StartPausableCoroutine(SwitchState());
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
        // Waits until the unit is neither locked nor stunned. It then keeps the unit locked while
        // the ranged attack is removed and the switch visual plays, and adds the melee attack
        // before unlocking.
        state = AIState.Transition;
        while (Unit.Locked || Unit.Stunned)
            yield return null;
        Unit.Lock();
        RemoveAbility(rangedAttack);
        yield return StartPausableCoroutine(GetComponentInChildren<ToMeleeVisual>().SwitchState());
        AddAbility(meleeAttack);
        Unit.UnLock();
        state = AIState.Melee;
    }

    private enum AIState
    {
        Ranged,
        Transition,
        Melee
    }
}
