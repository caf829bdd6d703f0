/*
 * Runs a boss fight as a state machine stepped by Advance. It opens with an appearance and a
 * lightning show-off, then a raid phase with goat and viking summons. At 80 percent health the
 * boss moves to grid (8, 3), casts lightning again and summons both goats. Below 40 percent it
 * enrages, casts lightning once more and gains the hammer throw for the final phase, while a food
 * drop index follows the health thresholds in foodDropPoints.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThorAI : AI
{
    private enum AIState
    {
        Init,
        Appearance,
        InitialShowOff,
        SummonRaid,
        PrepareSummonGoats,
        SummonBothGoats,
        MidPhase,
        HardEnrage,
        EnrageLightning,
        FinalPhase
    }

    private int foodDropIndex;

    private AIState state;

    private const string AppearanceTag = "Appearance";

    private const string RaidCloseTag = "RaidClose";

    private const string RaidMidTag = "RaidMid";

    private const string RaidFarTag = "RaidFar";

    private const string SummonGoatTag = "SummonGoat";

    private const string SummonVikingsTag1 = "SummonVikings1";

    private const string SummonVikingsTag2 = "SummonVikings2";

    private const string SwapLaneTag = "SwapLane";

    private const string SummonBothGoatsTag = "SummonBothGoats";

    private const string MoveToPointTag = "MoveToPoint";

    private const string LightningMassTag = "LightningMass";

    private const string HammerThrowTag = "ThrowWrapper";

    private const string EnrageTag = "Enrage";

    private const float SummonGoatsTriggerPercent = 0.8f;

    private const float EnrageHealthPercent = 0.4f;

    private const float InitialFoodDropDelay = 25f;

    private const float FoodDropInterval = 35f;

    private AIState State
    {
        get { return state; }
        set { state = value; }
    }

    protected Viking unit { get { return (Viking)Unit; } }

    /// <summary>
    /// Set once moveToPoint has finished in PrepareSummonGoats, so the lightning setup in that
    /// state runs only once.
    /// </summary>
    private bool isCentered;

    private Ability raidMid;
    private Ability raidClose;
    private Ability appearance;
    private Ability summonVikings1;
    private Ability summonVikings2;
    private Ability summonGoat;
    private Ability summonBothGoats;
    private Ability moveToPoint;
    private Ability swapLane;
    private Ability lightningMass;
    private Ability hammerThrow;
    private Ability enrage;

    /// <summary>
    /// Thresholds are in descending order. For example, health of 0.55 walks the index up to 2 (the
    /// 0.60 entry), one step per Advance call.
    /// </summary>
    private List<BossFoodDrop> foodDropPoints = new List<BossFoodDrop> {
            new BossFoodDrop { HealthPercent = 1.00f, Amount = 8  },
            new BossFoodDrop { HealthPercent = 0.80f, Amount = 10 },
            new BossFoodDrop { HealthPercent = 0.60f, Amount = 12 },
            new BossFoodDrop { HealthPercent = 0.40f, Amount = 20 }
        };

    /// <summary>
    /// Abilities are looked up by tag before RemoveNonSlaveAbilities clears the active set, so each
    /// state can add them back from these fields.
    /// </summary>
    protected override void Start()
    {
        raidClose = GetAbility(RaidCloseTag);
        raidMid = GetAbility(RaidMidTag);
        appearance = GetAbility(AppearanceTag);
        summonVikings1 = GetAbility(SummonVikingsTag1);
        summonVikings2 = GetAbility(SummonVikingsTag2);
        summonGoat = GetAbility(SummonGoatTag);
        summonBothGoats = GetAbility(SummonBothGoatsTag);
        moveToPoint = GetAbility(MoveToPointTag);
        swapLane = GetAbility(SwapLaneTag);
        lightningMass = GetAbility(LightningMassTag);
        hammerThrow = GetAbility(HammerThrowTag);
        enrage = GetAbility(EnrageTag);

        RemoveNonSlaveAbilities();

        base.Start();
    }
    
    protected override void Advance()
    {             
        if (foodDropIndex < foodDropPoints.Count - 1 && unit.HealthPercent <= foodDropPoints[foodDropIndex + 1].HealthPercent)
        {
            foodDropIndex++;
        }

        switch (state)
        {
            case AIState.Init:

                AddAbility(appearance);
                State = AIState.Appearance;
                break;

            case AIState.Appearance:

                if (appearance.Used)
                {
                    RemoveAbility(appearance);
                    AddAbility(lightningMass);
                    State = AIState.InitialShowOff;
                }

                break;

            case AIState.InitialShowOff:

                if (lightningMass.Used)
                {
                    RemoveAbility(lightningMass);
                    AddAbility(swapLane);
                    AddAbility(summonGoat);
                    AddAbility(summonVikings1);
                    AddAbility(raidMid);
                    AddAbility(raidClose);
                    State = AIState.SummonRaid;
                }

                break;

            case AIState.SummonRaid:

                // raidMid and raidClose stay active while the rest of the raid phase is removed.
                // moveToPoint is cast directly, without adding it to the active set, to send the
                // boss to (8, 3).
                if (unit.HealthPercent <= SummonGoatsTriggerPercent)
                {
                    RemoveAbility(summonVikings1);
                    RemoveAbility(summonGoat);
                    RemoveAbility(swapLane);
                    RemoveAbility(lightningMass);
                    
                    isCentered = false;
                    moveToPoint.Cast(new AbilityArgs { Grid = new Grid(8, 3) });
                    State = AIState.PrepareSummonGoats;
                }

                break;

            case AIState.PrepareSummonGoats:
                // lightningMass is cleared as it is re-added, so its used flag from the initial
                // show-off can't satisfy the check below straight away.
                if (!isCentered && moveToPoint.FinishedCast)
                {
                    isCentered = true;
                    AddAbility(lightningMass);
                    lightningMass.Clear();
                }

                // Both goats are summoned only after the centered lightning cast has been used.
                if (isCentered && lightningMass.Used)
                {
                    RemoveAbility(lightningMass);
                    AddAbility(summonBothGoats);                    
                    State = AIState.SummonBothGoats;
                }

                break;

            case AIState.SummonBothGoats:
                // summonBothGoats stays in the active set after use; only summonVikings2 is added.
                if (summonBothGoats.Used)
                {
                    AddAbility(summonVikings2);
                    State = AIState.MidPhase;
                }

                break;

            case AIState.MidPhase:
                // For example, at 0.39 health enrage is added while the mid-phase abilities remain
                // active.
                if (unit.HealthPercent <= EnrageHealthPercent)
                {
                    AddAbility(enrage);
                    State = AIState.HardEnrage;
                }

                break;

            case AIState.HardEnrage:

                if (enrage.Used)
                {
                    RemoveAbility(enrage);
                    AddAbility(lightningMass);
                    // Cleared for the same reason as in PrepareSummonGoats: the earlier used flag
                    // would otherwise jump to FinalPhase without a new cast.
                    lightningMass.Clear();
                    State = AIState.EnrageLightning;
                }

                break;

            case AIState.EnrageLightning:

                if (lightningMass.Used)
                {
                    AddAbility(hammerThrow);
                    State = AIState.FinalPhase;
                }

                break;

            // Terminal state: nothing changes here and no transition leads out of it.
            case AIState.FinalPhase:

                break;
        }

        base.Advance();
    }
}
