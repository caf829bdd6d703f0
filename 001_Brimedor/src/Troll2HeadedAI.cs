/*
 * Slows the troll by SlowDownFactor while its attack is not ready and restores the speed once it
 * is. The two states pair each subtraction with exactly one later addition.
 */
using UnityEngine;

public class Troll2HeadedAI : TrollAI
{
    private enum AIState 
    { 
        Normal, 
        Tired 
    }

    private const string AttackTag = "Attack";

    public float SlowDownFactor;

    private Ability attack;

    private AIState state;

    protected override void Start()
    {             
        attack = GetAbility(AttackTag);

        base.Start();
    }

    public override void PausableUpdate()
    {
        switch (state)
        {
            case AIState.Normal:

                // Runs before base.PausableUpdate, so the slowdown applies on the same update the
                // attack stops being ready.
                if (!attack.IsReady)
                {
                    Unit.SpeedFactor -= SlowDownFactor;
                    state = AIState.Tired;
                }

                break;

            case AIState.Tired:

                if (attack.IsReady)
                {
                    Unit.SpeedFactor += SlowDownFactor;
                    state = AIState.Normal;
                }

                break;
        }

        base.PausableUpdate();
    }
}
