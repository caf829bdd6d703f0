/*
 * Switches a lindworm between ground and air attacks. It starts in Ground with the air attack
 * removed, and Advance starts a switch whenever the air attack's validity no longer matches the
 * current mode. SwitchState locks the unit, swaps the two attacks, plays the transition clip, sets
 * the matching idle clip, then unlocks.
 */
using System.Collections;
using UnityEngine;

public class TrollAirLindwormAI : TrollAI
{
    private enum AIState 
    { 
        Ground, 
        Air, 
        Transition 
    }

    public AnimationClip ToAir;

    public AnimationClip ToGround;    

    public AnimationClip AirIdle;

    public AnimationClip GroundIdle;
    
    public string GroundAttackTag;

    public string AirAttackTag;

    private Ability groundAttack;

    private Ability airAttack;

    private AIState state;    

    protected override void Start()
    {
        base.Start();

        groundAttack = GetAbility(GroundAttackTag);
        airAttack = GetAbility(AirAttackTag);
        // state defaults to Ground, so only the ground attack starts active.
        RemoveAbility(airAttack);
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Air:

                if (!airAttack.IsValid())
                {
                    StartPausableCoroutine(SwitchState(AIState.Ground));
                }

                break;

            case AIState.Ground:

                // airAttack is checked for validity even while removed; that check is the trigger
                // to take off.
                if (airAttack.IsValid())
                {
                    StartPausableCoroutine(SwitchState(AIState.Air));
                }

                break;

            case AIState.Transition:

                // Do nothing

                break;
        }

        base.Advance();
    }

    IEnumerator SwitchState(AIState toState)
    {
        // Transition is set first so Advance doesn't start a second switch while this one waits.
        state = AIState.Transition;

        while (Unit.Locked || Unit.Stunned)
        {
            yield return null;
        }

        Ability disableAbility = toState == AIState.Air ? groundAttack : airAttack;
        Ability enableAbility = toState == AIState.Air ? airAttack : groundAttack;
        AnimationClip transition = toState == AIState.Air ? ToAir : ToGround;
        AnimationClip idle = toState == AIState.Air ? AirIdle : GroundIdle;

        Unit.Lock();
        RemoveAbility(disableAbility);
        Settings.PlayAnimation(transition);
        // Waits for the clip's full length before the new attack is added and the unit unlocked.
        yield return WaitForSeconds(transition.length);

        Settings.PausableAnimation.Idle = idle;
        AddAbility(enableAbility);
        Unit.UnLock();

        state = toState;
    }
}
