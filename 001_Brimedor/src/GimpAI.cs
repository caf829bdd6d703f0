/*
 * Runs a boss fight as a state machine that Advance steps once per call, adding and removing
 * abilities so that only the current state's abilities are active. The sequence is show-off, align
 * and a first lane swap. After that it loops between a far raid and a pause of two lane swaps,
 * with a single enrage once health drops below 75 percent. A separate check at 25 percent health
 * starts the Heal coroutine and drops the viking's minimum hit points to zero.
 */
using System.Collections;
using UnityEngine;

public class GimpAI : AI
{
    private enum AIState
    {
        Init,
        ShowOff,
        Align,
        FirstRaid,
        RaidFar,
        Enrage,
        Pause
    }

    public AbilityDesc LokiAbility;

    public DialogueDesc lokiDialogue;
    public DialogueDesc emmaDialogue;

    private AIState state;

    /// <summary>
    /// Every write through this setter also records the stage time in stateChangedTime, so
    /// assigning the field directly would skip that stamp.
    /// </summary>
    private AIState State
    {
        get { return state; }
        set 
        { 
            state = value;
            stateChangedTime = Stage.Instance.Time;
        }
    }

    private float stateChangedTime;

    private bool healing;

    private bool enraged;

    private int healthEventIndex;

    private int lightningCount;

    private int swapCounter;

    private Ability raidClose;

    private Ability raidFar;

    private Ability swapLane;

    private Ability showOff;

    private Ability firstSwapLane;

    private Ability align;

    private Ability enrage;

    private const string RaidCloseTag = "RaidClose";

    private const string RaidFarTag = "RaidFar";

    private const string SwapLaneTag = "SwapLane";

    private const string ShowOffTag = "ShowOff";

    private const string FirstSwapLaneTag = "FirstSwapLane";

    private const string AlignTag = "Align";

    private const string EnrageTag = "Enrage";

    private const int SwapCountNormal = 2;

    private const int SwapCountHard = 1;

    private const float HealHealthPercent = 0.25f;

    private const float EnrageHealthPercent = 0.75f;

    private const int HealAmount = -1;

    protected Viking VikingUnit { get { return (Viking)Unit; } }

    /// <summary>
    /// Every ability is looked up by tag before RemoveNonSlaveAbilities clears the active set, so
    /// these fields still hold the references that Advance adds back one state at a time.
    /// </summary>
    protected override void Start()
    {
        raidClose = GetAbility(RaidCloseTag);
        raidFar = GetAbility(RaidFarTag);
        swapLane = GetAbility(SwapLaneTag);
        showOff = GetAbility(ShowOffTag);
        firstSwapLane = GetAbility(FirstSwapLaneTag);
        align = GetAbility(AlignTag);
        enrage = GetAbility(EnrageTag);

        RemoveNonSlaveAbilities();

        base.Start();
    }

    protected override void Advance()
    {
        // This fires once, since nothing here clears healing. On that call the method returns
        // early and skips both the state switch and base.Advance.
        if (Unit.HealthPercent <= HealHealthPercent && !healing)
        {
            StartPausableCoroutine(Heal());
            VikingUnit.MinimumHitPoints = 0;
            healing = true;
            return;
        }

        switch (state)
        {
            case AIState.Init:

                AddAbility(showOff);
                State = AIState.ShowOff;
                break;

            case AIState.ShowOff:

                if (showOff.Used)
                {
                    RemoveAbility(showOff);
                    AddAbility(align);
                    State = AIState.Align;
                }

                break;

            case AIState.Align:

                if (align.Used)
                {
                    RemoveAbility(align);
                    AddAbility(firstSwapLane);
                    State = AIState.FirstRaid;
                }

                break;

            case AIState.FirstRaid:

                if (firstSwapLane.Used)
                {
                    RemoveAbility(firstSwapLane);
                    AddAbility(raidClose);
                    AddAbility(raidFar);
                    State = AIState.RaidFar;
                }

                break;

            case AIState.RaidFar:

                if (raidFar.Used)
                {
                    RemoveAbility(raidFar);
                    AddAbility(swapLane);
                    swapCounter = 0;
                    // raidClose, added in FirstRaid, stays active through the pause; only raidFar
                    // is swapped out for swapLane.
                    State = AIState.Pause;
                }

                break;

            case AIState.Pause:

                // Enrage can interrupt the pause only once. For example, at 0.74 health the first
                // pass removes swapLane and raidClose and adds enrage; later passes fall through
                // to the swap counting.
                if (!enraged && Unit.HealthPercent < EnrageHealthPercent)
                {
                    enraged = true;
                    RemoveAbility(swapLane);
                    RemoveAbility(raidClose);
                    AddAbility(enrage);
                    State = AIState.Enrage;
                }
                else
                {
                    if (swapLane.Used)
                    {
                        swapCounter++;
                        // Clearing the used flag lets the next lane swap count on its own. With
                        // SwapCountNormal at 2, the second counted swap removes swapLane, re-adds
                        // raidFar and goes back to RaidFar.
                        swapLane.Clear();
                    }

                    int swapCounterMax = SwapCountNormal;

                    if (swapCounter >= swapCounterMax)
                    {
                        RemoveAbility(swapLane);
                        AddAbility(raidFar);
                        State = AIState.RaidFar;
                    }
                }

                break;

            case AIState.Enrage:

                if (enrage.Used)
                {
                    RemoveAbility(enrage);
                    AddAbility(swapLane);
                    AddAbility(raidClose);
                    // The clear keeps a stale used flag from being counted as a swap once the
                    // pause resumes.
                    swapLane.Clear();
                    State = AIState.Pause;
                }

                break;
        }

        base.Advance();
    }

    IEnumerator Heal()
    {
        yield return null;
    }
}
