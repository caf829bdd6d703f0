/*
 * Scripts a big viking through ability phases chosen by the Ram flag, starting with Appearance.
 * Without Ram, it swaps lanes once, then alternates a far raid with two lane swaps while the close
 * raid stays active. With Ram, it gains knockback and a close ram raid and keeps moving toward the
 * nearest lane that holds another viking. Advance changes phase when the running ability reports
 * Used, and the State setter stamps the stage time of each change.
 */
using System.Collections;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class VikingBigBoyAI : VikingAI
{
    private const string AppearanceTag = "Appearance";
    private const string FirstSwapLaneTag = "FirstSwapLane";
    private const string RaidCloseTag = "RaidClose";
    private const string RamRaidCloseTag = "RamRaidClose";
    private const string RaidFarTag = "RaidFar";
    private const string SwapLaneTag = "SwapLane";
    private const string KnockbackTag = "Knockback";
    private const string MoveToPointTag = "MoveToPoint";

    private const int SwapCountNormal = 2;
    private const int SwapCountHard = 1;
    public bool Ram;

    private Ability appearance;
    private Ability firstSwapLane;
    private Ability raidClose;
    private Ability ramRaidClose;
    private Ability raidFar;
    private Ability swapLane;
    private Ability knockback;
    private Ability moveToPoint;
    private AIState state;
    /// <summary>
    /// Only writes through State update this; direct writes to state leave it unchanged.
    /// </summary>
    private float stateChangedTime;
    private int swapCounter;
    /// <summary>
    /// Stays -1 until RamPause picks a lane, so the first lane that differs from the unit's own
    /// triggers a move.
    /// </summary>
    private int targetLane = -1;

    private AIState State
    {
        get { return state; }
        set
        {
            state = value;
            stateChangedTime = Stage.Instance.Time;
        }
    }

    protected override void Start()
    {
        appearance = GetAbility(AppearanceTag);
        raidClose = GetAbility(RaidCloseTag);
        raidFar = GetAbility(RaidFarTag);
        swapLane = GetAbility(SwapLaneTag);
        firstSwapLane = GetAbility(FirstSwapLaneTag);
        moveToPoint = GetAbility(MoveToPointTag);
        if (Ram)
        {
            ramRaidClose = GetAbility(RamRaidCloseTag);
            knockback = GetAbility(KnockbackTag);
        }

        RemoveNonSlaveAbilities();
        base.Start();
    }

    protected override void Advance()
    {
        switch (state)
        {
            // Init only adds Appearance; every later phase waits for its ability's Used flag.
            case AIState.Init:
                AddAbility(appearance);
                State = AIState.Appearance;
                break;
            case AIState.Appearance:
                if (appearance.Used)
                {
                    RemoveAbility(appearance);
                    // Ram vikings skip the lane-swap and raid cycle and go straight to RamPause.
                    if (Ram)
                    {
                        AddAbility(knockback);
                        AddAbility(ramRaidClose);
                        State = AIState.RamPause;
                    }
                    else
                    {
                        AddAbility(firstSwapLane);
                        State = AIState.FirstRaid;
                    }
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
                    State = AIState.RaidPause;
                }

                break;
            case AIState.RaidPause:
                if (swapLane.Used)
                {
                    // Each used swap is counted and then cleared so the same ability can be cast
                    // again. After SwapCountNormal swaps, the far raid returns.
                    swapCounter++;
                    swapLane.Clear();
                }

                var count = SwapCountNormal;
                if (swapCounter >= count)
                {
                    RemoveAbility(swapLane);
                    AddAbility(raidFar);
                    State = AIState.RaidFar;
                }

                break;
            case AIState.Transition:
                break;
            case AIState.RamPause:
                var closest = FindClosestLaneWithFriends();
                // Re-targets only when the nearest friendly lane is neither the unit's own lane
                // nor the lane already targeted. Any running move is interrupted first; Interrupt
                // does nothing if no move is in progress.
                if (closest != Unit.Grid.y && closest != targetLane)
                {
                    targetLane = closest;
                    moveToPoint.Interrupt();
                    moveToPoint.Cast(new AbilityArgs
                    {
                        Grid = new Grid(Unit.Grid.x, targetLane)
                    });
                }

                break;
        }

        base.Advance();
    }

    /// <summary>
    /// Returns the lane of the viking nearest in lane distance, or the unit's own lane if there are
    /// none. The unit itself is skipped.
    /// </summary>
    private int FindClosestLaneWithFriends()
    {
        var friends = Stage.Instance.Registry.FindVikings().ToList();
        if (friends.Count > 0)
        {
            var closest = int.MaxValue;
            for (var index = 0; index < friends.Count; index++)
            {
                var friend = friends[index];
                if (ReferenceEquals(friend, Unit))
                    continue;
                // Strict less-than keeps the first of equally near lanes. With the unit in lane 2
                // and others in lanes 0, 3 and 4, lane 3 wins at distance 1.
                if (Mathf.Abs(friend.Grid.y - Unit.Grid.y) < Mathf.Abs(closest - Unit.Grid.y))
                    closest = friend.Grid.y;
            }

            // int.MaxValue remains when the only viking found is this unit.
            return closest == int.MaxValue ? Unit.Grid.y : closest;
        }

        return Unit.Grid.y;
    }

    public bool IsUnitMatch(Unit unit)
    {
        return unit.Class == UnitClass.Viking;
    }

    private IEnumerator SwitchState()
    {
        state = AIState.Transition;
        InterruptAbility();
        RemoveAbility(ramRaidClose);
        while (Unit.Locked || Unit.Stunned)
            yield return null;
        Unit.Lock();
        Unit.DropItem();
        yield return StartPausableCoroutine(GetComponentInChildren<ToMeleeVisual>().SwitchState());
        yield return WaitForSeconds(0.1f);
        RemoveAbility(knockback);
        AddAbility(raidClose);
        AddAbility(raidFar);
        Unit.UnLock();
        state = AIState.RaidFar;
    }

    private enum AIState
    {
        Init,
        Appearance,
        FirstRaid,
        RaidFar,
        RaidPause,
        Transition,
        RamPause
    }
}
