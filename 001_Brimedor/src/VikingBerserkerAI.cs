/*
 * Starts a viking with only its normal attack. Once health falls below 65%, a coroutine swaps in a
 * berserk attack while the state sits at Transition.
 */
using System.Collections;
using UnityEngine;

public class VikingBerserkerAI : VikingAI
{
    public string NormalAttackTag;
    public string AttackBerserkTag;

    private Ability attackBerserk;
    private Ability normalAttack;
    private AIState state;

    protected override void Start()
    {
        base.Start();
        normalAttack = GetAbility(NormalAttackTag);
        attackBerserk = GetAbility(AttackBerserkTag);
        RemoveAbility(attackBerserk);
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Normal:
                if (Unit.HealthPercent < 0.65f)
                    StartPausableCoroutine(SwitchState());
                break;
            case AIState.Transition:
                break;
            case AIState.Berserk:
                break;
        }

        base.Advance();
    }

    /// <summary>
    /// Removing the normal attack first stops new casts. The loop then waits for any running cast
    /// to finish and for the unit to be free. The unit stays locked through the switch visual, and
    /// the buff and berserk attack are applied before it is unlocked.
    /// </summary>
    private IEnumerator SwitchState()
    {
        state = AIState.Transition;
        RemoveAbility(normalAttack);
        while (!normalAttack.FinishedCast || Unit.Locked || Unit.Stunned)
            yield return null;
        Unit.Lock();
        yield return StartPausableCoroutine(GetComponentInChildren<ToMeleeVisual>().SwitchState());
        Unit.OnBuff(60);
        AddAbility(attackBerserk);
        Unit.UnLock();
        state = AIState.Berserk;
    }

    private enum AIState
    {
        Normal,
        Transition,
        Berserk
    }
}
