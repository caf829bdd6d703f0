/*
 * Drives a multi-phase boss whose Advance moves it through an intro, three health-triggered phases
 * and an enrage, with coroutines for the scripted parts in between. The phases end at 90, 70 and
 * 25 percent health, and each transition removes the outgoing abilities. A matching PrePhase state
 * then adds the next set in one pass before the phase state takes over. Inside a phase the boss
 * may divert into HideBehind or SwapLane, and the State setter's lastState lets those states
 * return to the phase they left. Separately, a fail sequence takes over near the end of the level,
 * and a food drop index follows health thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OdinAI : AI
{
    private enum AIState
    {
        Init,
        Intro,
        PrePhase1,
        Phase1,
        TransitionToPhase2,
        PrePhase2,
        Phase2,
        TransitionToPhase3,
        PrePhase3,
        Phase3,
        HideBehind,
        SwapLane,
        Enrage,
        Phase4,
        Fail,
    }

    public Effect SummonSpearEffect;

    public AnimationClip SummonSpear;

    public Renderer Spear;

    public AnimationClip ThrowHat;

    public Renderer Hat;

    public UnitDesc Emma;

    public UnitDesc Wall;

    private bool usingEinherjar2;

    private bool isHiding;

    private int foodDropIndex;

    private AIState state;

    /// <summary>
    /// Holds the state from before the last assignment. HideBehind and SwapLane restore it once
    /// their cast finishes, so it must be the phase they interrupted.
    /// </summary>
    private AIState lastState;

    private AIState State
    {
        get { return state; }
        set 
        {           
            lastState = state;
            state = value;
        }
    }

    private int healthEventIndex;

    private Ability raidClose;

    private Ability raidMid;

    private Ability appearance;

    private Ability iceWall;

    private Ability gungnir;

    private Ability hideBehind;

    private Ability muninFreeze;

    private Ability summonEinherjars0;

    private Ability summonEinherjars1;

    private Ability summonEinherjars2;

    private Ability summonEinherjars3;

    private Ability summonEinherjarsRage;

    private Ability ragnarok;

    private Ability ragnarokRage;

    private Ability raidTeleport;

    private Ability raidTeleportRage;

    private Ability swapLane;

    private Ability enrage;

    private Ability gungnirRage;

    /// <summary>
    /// Thresholds are in descending health order; Advance moves foodDropIndex forward as health
    /// passes each next HealthPercent.
    /// </summary>
    private List<BossFoodDrop> foodDropPoints = new List<BossFoodDrop> {
            new BossFoodDrop { HealthPercent = 1.00f, Amount = 6  },
            new BossFoodDrop { HealthPercent = 0.90f, Amount = 8  },
            new BossFoodDrop { HealthPercent = 0.60f, Amount = 10 },
            new BossFoodDrop { HealthPercent = 0.25f, Amount = 12 }
        }; 

    private const string AppearanceTag = "Appearance";

    private const string RaidCloseTag = "RaidClose";

    private const string IceWallTag = "IceWall";

    private const string GungnirTag = "Gungnir";

    private const string GungnirRageTag = "GungnirRage";

    private const string HideBehindTag = "HideBehind";

    private const string MuninFreezeTag = "MuninFreeze";

    private const string SummonEinherjarsTag0 = "SummonEinherjars0";

    private const string SummonEinherjarsTag1 = "SummonEinherjars1";

    private const string SummonEinherjarsTag2 = "SummonEinherjars2";

    private const string SummonEinherjarsTag3 = "SummonEinherjars3";

    private const string SummonEinherjarsRageTag = "SummonEinherjarsRage";

    private const string EnrageTag = "Enrage";

    private const string RagnarokTag = "Ragnarok";

    private const string RagnarokRageTag = "RagnarokRage";

    private const string RaidTeleportTag = "RaidTeleport";

    private const string RaidTeleportMidTag = "RaidTeleportMid";

    private const string RaidTeleportRageTag = "RaidTeleportRage";

    private const string SwapLaneTag = "SwapLane";

    private const string TeleportTag = "MoveTeleportation";

    private const float Einherjar2TriggerPercent = 0.95f;

    private const float Phase2TriggerPercent = 0.90f;

    private const float Phase3TriggerPercent = 0.70f;

    private const float EnrageTriggerPercent = 0.25f;

    private const int RagnarokIntroCount = 5;

    private const int FailPadding = 15;

    private const float InitialFoodDropDelay = 20f;

    private const float FoodDropInterval = 15f;

    protected Viking unit { get { return (Viking)Unit; } }

    /// <summary>
    /// raidMid is looked up under the RaidTeleportMid tag and is null-checked when PrePhase1 adds
    /// it.
    /// </summary>
    protected override void Start()
    {
        appearance = GetAbility(AppearanceTag);
        raidClose = GetAbility(RaidCloseTag);
        raidMid = GetAbility(RaidTeleportMidTag);
        iceWall = GetAbility(IceWallTag);
        gungnir = GetAbility(GungnirTag);
        gungnirRage = GetAbility(GungnirRageTag);
        hideBehind = GetAbility(HideBehindTag);
        muninFreeze = GetAbility(MuninFreezeTag);
        summonEinherjars0 = GetAbility(SummonEinherjarsTag0);
        summonEinherjars1 = GetAbility(SummonEinherjarsTag1);
        summonEinherjars2 = GetAbility(SummonEinherjarsTag2);
        summonEinherjars3 = GetAbility(SummonEinherjarsTag3);
        summonEinherjarsRage = GetAbility(SummonEinherjarsRageTag);
        ragnarok = GetAbility(RagnarokTag);
        ragnarokRage = GetAbility(RagnarokRageTag);
        raidTeleport = GetAbility(RaidTeleportTag);
        raidTeleportRage = GetAbility(RaidTeleportRageTag);
        swapLane = GetAbility(SwapLaneTag);
        enrage = GetAbility(EnrageTag);

        RemoveNonSlaveAbilities();

        base.Start();
    }

    protected override void Advance()
    {            
        // For example, with a TotalDuration of 300 seconds the fail sequence starts once the stage
        // time passes 285.
        float failTimeLimit = Stage.Instance.GeneratedLevel.TotalDuration;

        // The fail sequence starts FailPadding seconds before the level's spawns run out. The
        // Fail state then blocks any repeat start.
        if (State != AIState.Fail && Stage.Instance.Time > failTimeLimit - FailPadding)
        {
            StartPausableCoroutine(Fail());
        }

        // The index moves at most one step per call. A drop from 0.95 to 0.20 health moves it to 1
        // on that call, then to 2 and 3 over the next two calls. The Count - 1 bound keeps the
        // lookahead inside the list.
        if (foodDropIndex < foodDropPoints.Count - 1 && unit.HealthPercent <= foodDropPoints[foodDropIndex + 1].HealthPercent)
        {
            foodDropIndex++;
        }
        
        switch (state)
        {
            case AIState.Init:

                // Intro sets State to Intro and later to PrePhase1, which is what moves the
                // machine on from here.
                StartPausableCoroutine(Intro());
                break;

            case AIState.Intro:

                // Do nothing

                break;

            case AIState.PrePhase1:

                AddAbility(raidClose);
                AddAbility(summonEinherjars1);

                if (raidMid != null)
                {
                    AddAbility(raidMid);
                }

                State = AIState.Phase1;
                break;
            
            case AIState.Phase1:

                // Hide-or-swap diversions only run above the threshold. At 0.90 or less the
                // transition coroutine takes over and sets TransitionToPhase2.
                if (Unit.HealthPercent <= Phase2TriggerPercent)
                {
                    StartPausableCoroutine(TransitionToPhase2());                    
                }
                else
                {
                    HideOrSwapLane();
                }

                break;

            case AIState.TransitionToPhase2:

                // Do nothing

                break;

            case AIState.PrePhase2:

                AddAbility(summonEinherjars2);
                // The phase 2 summon starts with whatever cooldown the phase 1 summon had left, so
                // switching summons does not restart the timing.
                summonEinherjars2.SetCooldown(summonEinherjars1.CurrentCooldown);
                AddAbility(muninFreeze);
                AddAbility(raidTeleport);
                State = AIState.Phase2;
                break;

            case AIState.Phase2:

                if (Unit.HealthPercent <= Phase3TriggerPercent)
                {
                    StartPausableCoroutine(TransitionToPhase3());                    
                }
                else
                {
                    SwapLane();
                }

                break;

            case AIState.TransitionToPhase3:

                // Do nothing

                break;

            case AIState.PrePhase3:

                AddAbility(gungnir);
                AddAbility(ragnarok);
                AddAbility(raidTeleport);
                AddAbility(summonEinherjars3);                
                State = AIState.Phase3;
                break;

            case AIState.Phase3:

                // Entering enrage removes the phase 3 attacks, but summonEinherjars3 stays active.
                if (Unit.HealthPercent <= EnrageTriggerPercent)
                {
                    RemoveAbility(gungnir);
                    RemoveAbility(ragnarok);
                    RemoveAbility(raidTeleport);
                    AddAbility(enrage);
                    State = AIState.Enrage;
                }
                else
                {
                    SwapLane();
                }

                break;

            case AIState.Enrage:

                // Once the enrage has been used, the rage variants are added, and from then on
                // lane swaps are the only diversion tried.
                if (enrage.Used)
                {            
                    RemoveAbility(enrage);
                    AddAbility(gungnirRage);
                    AddAbility(ragnarokRage);                    
                    AddAbility(summonEinherjarsRage);
                    AddAbility(raidTeleportRage);
                    State = AIState.Phase4;
                }

                break;

            case AIState.Phase4:

                SwapLane();

                break;

            case AIState.SwapLane:

                // Returns to whichever phase cast the swap, through lastState.
                if (swapLane.FinishedCast) 
                {
                    State = lastState;
                }

                break;

            case AIState.HideBehind:

                if (hideBehind.FinishedCast) 
                {
                    State = lastState;
                }

                break;

            case AIState.Fail:

                break;
        }

        base.Advance();
    }

    /// <summary>
    /// Casts a lane swap only when all of these hold: the unit isn't locked, every listed ability
    /// reports FinishedCast, and swapLane is ready and valid. On success the machine waits in
    /// SwapLane until that cast finishes.
    /// </summary>
    private void SwapLane()
    {
        if (!unit.Locked && raidTeleport.FinishedCast && swapLane.FinishedCast && muninFreeze.FinishedCast &&
            gungnir.FinishedCast && gungnirRage.FinishedCast && ragnarok.FinishedCast && ragnarokRage.FinishedCast &&
            summonEinherjarsRage.FinishedCast && 
            swapLane.IsReady && swapLane.IsValid()) 
        {
            Cast(swapLane);
            State = AIState.SwapLane;
        }
    }

    /// <summary>
    /// This is the phase 1 diversion. When the unit is unlocked and none of the four listed
    /// abilities is mid-cast, hiding wins over swapping if both are ready and valid.
    /// </summary>
    private void HideOrSwapLane()
    {
        if (!unit.Locked && hideBehind.FinishedCast && raidTeleport.FinishedCast && swapLane.FinishedCast && iceWall.FinishedCast)
        {
            if (hideBehind.IsReady && hideBehind.IsValid())
            {                
                Cast(hideBehind);
                State = AIState.HideBehind;
            }
            else if (swapLane.IsReady && swapLane.IsValid())
            {
                Cast(swapLane);
                State = AIState.SwapLane;
            }
        }    
    }

    /// <summary>
    /// Scripted opening that shows the appearance, summons the spear, then waits for the first ice
    /// wall and the intro summon before handing over to PrePhase1. Each wait polls once per frame
    /// by yielding null.
    /// </summary>
    IEnumerator Intro()
    {
        State = AIState.Intro;
        
        // The spear stays hidden until 0.3 seconds into the summon animation, when it is shown and
        // its texture animation starts.
        Spear.enabled = false;
        AddAbility(appearance);

        while (!appearance.Used || !appearance.FinishedAction)
        {
            yield return null;   
        }
        
        SummonSpearEffect.Play();
        Settings.PlayAnimation(SummonSpear);
        
        yield return WaitForSeconds(0.3f);
        
        Spear.enabled = true;
        Spear.GetComponent<TiledTextureAnimator>().Play();
        
        while (Settings.IsAnimationPlaying(SummonSpear))
        {
            yield return null;   
        }
        
        // iceWall stays in the active set after its first use; TransitionToPhase2 is what removes
        // it.
        AddAbility(iceWall);
        
        while (!iceWall.Used)
        {
            yield return null;   
        }
        
        AddAbility(summonEinherjars0);

        while (!summonEinherjars0.Used)
        {
            yield return null;   
        }

        // The intro summon is removed right after its single use, and phase 1 uses
        // summonEinherjars1 instead.
        RemoveAbility(summonEinherjars0);
        State = AIState.PrePhase1;

    }

    /// <summary>
    /// Waits until the unit is neither locked nor stunned, so the hat throw doesn't start on top of
    /// another action. It then holds the lock for the whole animation and hides the hat renderer
    /// when the animation ends.
    /// </summary>
    IEnumerator TransitionToPhase2()
    {
        State = AIState.TransitionToPhase2;

        RemoveAbility(summonEinherjars1);
        RemoveAbility(iceWall);    

        while (Unit.Locked || Unit.Stunned) 
        {
            yield return null;
        }

        Unit.Lock();
        
        Settings.PlayAnimation(ThrowHat);
        
        while (Settings.IsAnimationPlaying(ThrowHat))
        {
            yield return null;   
        }
        
        Hat.enabled = false;        
        Unit.UnLock();
        State = AIState.PrePhase2;        
    }

    /// <summary>
    /// Uses the same lock pattern as the phase 2 transition. Inside the lock it casts ragnarok
    /// directly RagnarokIntroCount (5) times, waiting for each cast to finish and clearing it
    /// before the next.
    /// </summary>
    IEnumerator TransitionToPhase3()
    {
        State = AIState.TransitionToPhase3;

        RemoveAbility(raidTeleport);
        RemoveAbility(summonEinherjars2);
        RemoveAbility(muninFreeze);

        while (Unit.Locked || Unit.Stunned)
        {
            yield return null;
        }

        unit.Lock();

        // Ragnarok
        for (int i = 0; i < RagnarokIntroCount; ++i) 
        {
            ragnarok.Cast();
            
            while (!ragnarok.FinishedCast) 
            {
                yield return null;
            }
        
            ragnarok.Clear();
        }

        Unit.UnLock();
        State = AIState.PrePhase3;        
    }

    /// <summary>
    /// Clears the boss abilities and interrupts any running cast. It then teleports to grid (8, 3)
    /// if the unit is elsewhere and casts ragnarok three times, each finished and cleared before
    /// the next.
    /// </summary>
    IEnumerator Fail()
    {
        State = AIState.Fail;

        // Clear all other boss abilities
        RemoveNonSlaveAbilities();

        // Stop abilities
        InterruptAbility();

        while (Unit.Locked || Unit.Stunned)
        {
            yield return null;
        }

        unit.Lock();

        // Move to creation point
        Grid gridStart = new Grid(8, 3);
        // The teleport runs only when either coordinate differs from the start grid.
        if (unit.Grid.x != gridStart.x || unit.Grid.y != gridStart.y)
        {
            MoveTeleportationAbility teleport = GetAbility(TeleportTag) as MoveTeleportationAbility;
            teleport.Cast(new AbilityArgs { Grid = new Grid(8, 3) });

            while (!teleport.FinishedCast)
            {
                yield return null;
            }
        }
        
        // Ragnarok
        for (int i = 0; i < 3; ++i) 
        {
            ragnarok.Cast();
            
            while (!ragnarok.FinishedCast) 
            {
                yield return null;
            }
        
            ragnarok.Clear();
        }
    }
}
