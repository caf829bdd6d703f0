/*
 * Runs one level of a lane battle, from setup to the end screen. Generate builds the level, game
 * state, grid field and registry, and fits the saved army to the level's bans. Play resets mojo,
 * clock and coroutines, places the level's own units, moves both state machines and starts
 * InitLoop, which hands over to Loop two frames later. Loop spawns vikings each frame while
 * UpdateTime and IncreaseMojo run beside it, and PausableUpdate checks objectives and, on a
 * result, calls Stop and then EndLevel. Every unit and projectile enters the shared registry
 * through CreateUnit or CreateProjectile and leaves through RemoveUnit, so Generate must run
 * before Play or any spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Scene singleton that drives the level; Stopped, deltaTime and the pausable coroutine calls used
/// below are inherited from PausableSingleton.
/// </summary>
public class Stage : PausableSingleton<Stage>
{
    /// <summary>
    /// Loop sets Playing at the start of a level. PausableUpdate moves it to Victory or Defeat, and
    /// Surrender sets Surrender. Any state other than Playing makes PausableUpdate stop the level
    /// and end it.
    /// </summary>
    private enum LevelState
    {
        Playing,
        Victory,
        Defeat,
        Surrender
    }

    /// <summary>
    /// Play sends this machine to "Play".
    /// </summary>
    [SerializeField]
    private FSMDesc mainFSM;

    /// <summary>
    /// Steps through "Intro" in Play, "GamePlay" once Loop has faded in, and "Ending" in EndLevel.
    /// </summary>
    [SerializeField]
    private FSMDesc playFSM;

    /// <summary>
    /// Placed trolls per rule: AddTroll adds one and RemoveUnit takes one off for any removed
    /// Troll, and Loop clears it when a level starts.
    /// </summary>
    private readonly Dictionary<UnitRule, int> trollCounts = new Dictionary<UnitRule, int>();

    /// <summary>
    /// Replaced by a new Registry in each Generate; it holds and reserves grid cells for every unit
    /// and projectile.
    /// </summary>
    private Registry registry;

    private LevelState levelState;

    /// <summary>
    /// Built from the generated level in Generate and read through the GameState property; it holds
    /// the clock, spawn queue, recharges and objectives.
    /// </summary>
    private GameState gameState;

    /// <summary>
    /// Exposed only through ScriptedWin; Play sets it back to false.
    /// </summary>
    private bool scriptedWin;

    /// <summary>
    /// Troll currency: spent in AddTroll, raised by IncreaseMojo, AddMojo and SellTroll, and set to
    /// the level's starting amount in Play.
    /// </summary>
    private Resource mojo = new Resource();

    public static event Action<LevelRule, LevelEndType> LevelEndedEvent;

    public static event Action<LevelRule, LevelEndType> LevelGameplayEndedEvent;

    public static event Action<LevelRule> LevelStartedEvent;

    public static event Action<LevelRule> LevelSetupEvent;

    public static event Action<Viking> VikingKilledEvent;

    public static event Action<Viking> VikingSpawned;

    public static event Action<string> UnitPlaced;

    public static event Action<string> UnitSold;

    public static event Action<UpgradeRule> SpellCast;

    /// <summary>
    /// Counts vikings removed with count set to true; DestroyUnitsAndAbilities sets it back to
    /// zero.
    /// </summary>
    public int VikingsRemoved { get; private set; }

    public LevelRule LevelRule { get; private set; }

    public GeneratedLevel GeneratedLevel { get; private set; }

    public bool LevelCompleted { get; private set; }

    public Viking Boss { get; private set; }

    public GameObject BossObject { get; private set; }

    public bool BossSpawned { get; private set; }

    /// <summary>
    /// Set from outside and cleared by Stop.
    /// </summary>
    public bool FinishScriptedSpawnBlock { private get; set; }

    public bool Fight { get; private set; }

    public bool TimerPaused { get; private set; }

    public GridField Field { get; private set; }

    public Registry Registry
    {
        get
        {
            return this.registry;
        }
    }

    /// <summary>
    /// Forwards to the game state's clock, so it needs Generate to have created a GameState first.
    /// </summary>
    public float Time
    {
        get
        {
            return this.GameState.Time;
        }

        set
        {
            this.GameState.Time = value;
        }
    }

    public Resource Mojo
    {
        get
        {
            return this.mojo;
        }

        set
        {
            this.mojo = value;
        }
    }

    /// <summary>
    /// A cell counts only when it is inside the generated lane and also inside the grid field.
    /// </summary>
    public bool Contains(Grid grid)
    {
        bool contains = this.GeneratedLevel.Lane.Contains(grid.x, grid.y) && this.Field.Contains(grid);
        return contains;
    }

    private void UpdateGridField()
    {
        // A 9 by 5 field is the fallback when no level has been generated yet.
        int width = this.GeneratedLevel != null ? this.GeneratedLevel.Width : 9;
        int height = this.GeneratedLevel != null ? this.GeneratedLevel.Height : 5;

        Grid newSize = new Grid(width, height);
        this.Field = new GridField(newSize);
    }

    public int GetTrollCount(UnitRule troll)
    {
        return this.trollCounts.TryGetValue(troll);
    }

    public bool IsPlaying
    {
        get
        {
            return this.GameState != null && this.GameState.State == GameState.GameStateType.Playing;
        }
    }

    /// <summary>
    /// The order matters: the level is generated before the field because UpdateGridField reads its
    /// size, and the army is fitted last against the level's army rule.
    /// </summary>
    public void Generate(LevelRule levelRule)
    {
        this.LevelRule = levelRule;
        this.GeneratedLevel = Templates.Instance.GenerateLevel(this.LevelRule);
        this.gameState = new GameState(this.GeneratedLevel);
        StageStats.Instance.Level = this.LevelRule;

        this.UpdateGridField();

        this.registry = new Registry();
        this.UpdateArmy();
    }

    /// <summary>
    /// Builds candidate pools of units, spells and ultimates that are not already in the saved
    /// army, removes banned names from both the army and the pools, sorts them and hands all of it
    /// to Initialize. For example, with army units {A}, selectable {A, B, C} and C banned, the army
    /// keeps A and the pool holds only B.
    /// </summary>
    private void UpdateArmy()
    {
        var currentArmy = ArmyService.FindCurrentArmyData;
        var armyRule = this.GeneratedLevel.Army;

        var units = UnitService.SelectableTrolls.ToList();
        units.RemoveAll(rule => currentArmy.Units.Contains(rule.Name));
        
        if (armyRule.BannedUnits != null)
        {
            // Bans are removed from the saved army data itself, not from a copy made here.
            currentArmy.Units.RemoveAll(entityName => armyRule.BannedUnits.Contains(entityName));
            units.RemoveAll(unitRule => armyRule.BannedUnits.Contains(unitRule.Name));
        }
        
        units.Sort(UnitService.Sort);

        var spells = Singleton<SpellService>.Instance.Unlocked.ToList();
        spells.RemoveAll(rule => currentArmy.Spells.Contains(rule.Name));

        if (armyRule.BannedSpells != null)
        {
            currentArmy.Spells.RemoveAll(entityName => armyRule.BannedSpells.Contains(entityName));
            spells.RemoveAll(spellRule => armyRule.BannedSpells.Contains(spellRule.Name));
        }

        spells.Sort(SpellService.Sort);
        
        var ultimates = Singleton<UltimateService>.Instance.Unlocked.ToList();
        ultimates.RemoveAll(rule => currentArmy.Ultimates.Contains(rule.Name));

        if (armyRule.BannedUltimates != null)
        {
            currentArmy.Ultimates.RemoveAll(entityName => armyRule.BannedUltimates.Contains(entityName));
            ultimates.RemoveAll(spellRule => armyRule.BannedUltimates.Contains(spellRule.Name));
        }
        
        // Ultimates are ordered with the same comparer as spells.
        ultimates.Sort(SpellService.Sort);
        
        currentArmy.Initialize(armyRule, units, spells, ultimates);
    }

    public void Play()
    {
        // The last battle's loops have stood still since Stop; they end here, not run on in this one.
        this.StopAllCoroutines();
        // Puts pausable coroutines back at normal speed before the new battle starts.
        PausableCoroutineBehaviour.GlobalTimeScale = 1f;
        // Clears the flag that Stop set at the end of the last level.
        this.Stopped = false;
        
        var mojoAtStart = this.GeneratedLevel.MojoAtStart;

        this.Mojo.UpdateValueAndApparentImmediate(mojoAtStart);
        this.scriptedWin = false;

        // The clock starts at zero; UpdateTime sets it to zero again when it starts.
        this.Time = 0f;
        
        // Level units are placed before the state machines move and before Loop spawns anything,
        // using the registry made in Generate.
        this.PreSpawnUnits();

        Layout.Instance.UpdateBackground();

        FSMService.Go(this.mainFSM, "Play");
        FSMService.Go(this.playFSM, "Intro");

        // Started as a plain coroutine so it can hold Stopped for two frames before the pausable
        // Loop begins.
        this.StartCoroutine(this.InitLoop());
    }

    /// <summary>
    /// Places the level's preset units with their level and health. Trolls always reserve their
    /// cell; vikings and neutrals reserve one only when their tile rule asks for it. Vikings are
    /// placed by world position plus XOffset, so they can stand between cells.
    /// </summary>
    private void PreSpawnUnits()
    {
        if (this.GeneratedLevel.Units == null)
        {
            return;
        }

        foreach (UnitGridSetup unit in this.GeneratedLevel.Units)
        {
            switch (unit.UnitRule.Side)
            {
                case UnitSide.Troll:
                    Troll preSpawnedTroll = this.CreateUnit<TrollAI, Troll>(unit.UnitRule, unit.Grid, Facing.Right, unit.Level);
                    preSpawnedTroll.HealthPercent = unit.HealthPercent;
                    this.registry.Reserve(unit.Grid, preSpawnedTroll);
                    break;
                case UnitSide.Viking:
                    Vector2 position = this.Field.ToWorld(unit.Grid) + new Vector2(unit.XOffset, 0f);
                    Viking preSpawnedViking = this.CreateUnit<VikingAI, Viking>(unit.UnitRule, position, Facing.Left, unit.Level);
                    preSpawnedViking.HealthPercent = unit.HealthPercent;

                    if (unit.UnitRule.Tile != null && unit.UnitRule.Tile.ReserveGrid)
                    {
                        this.registry.Reserve(unit.Grid, preSpawnedViking);
                    }

                    break;
                case UnitSide.Neutral:
                    Unit preSpawnedNeutral = this.CreateUnit<AI, Unit>(unit.UnitRule, unit.Grid, Facing.Right, unit.Level);
                    preSpawnedNeutral.HealthPercent = unit.HealthPercent;

                    if (unit.UnitRule.Tile != null && unit.UnitRule.Tile.ReserveGrid)
                    {
                        this.registry.Reserve(unit.Grid, preSpawnedNeutral);
                    }

                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Clears units, game state and the background together.
    /// </summary>
    public void DestroyAll()
    {
        this.DestroyUnitsAndAbilities();
        Layout.Instance.DestroyBackground();
    }

    /// <summary>
    /// Shows a floating number only when a source unit is given; the amount is added either way.
    /// </summary>
    public void AddMojo(int amount, Unit source = null)
    {
        if (source != null)
        {
            GameOverlay.Instance.CreateMojoNumber(source.Position, amount);
        }

        Stage.Instance.Mojo.UpdateValueAndApparentDelta(amount, false);
    }

    /// <summary>
    /// Both null checks let this run before any level has been generated.
    /// </summary>
    public void DestroyUnitsAndAbilities()
    {
        this.VikingsRemoved = 0;

        if (this.registry != null)
        {
            this.registry.Clear();
        }

        if (this.GameState != null)
        {
            this.GameState.Clear();
        }
    }

    /// <summary>
    /// Setting LevelCompleted ends Loop and IncreaseMojo and makes PausableUpdate return at once,
    /// so a result is handled only once. Clearing Fight freezes the clock and recharges in
    /// UpdateTime.
    /// </summary>
    public void Stop()
    {
        if (this.GameState != null)
        {
            this.GameState.StopPlay();
        }
       
        this.Fight = false;
        this.LevelCompleted = true;
        this.FinishScriptedSpawnBlock = false;
        this.BossSpawned = false;

        if (TutorialPanel.HasInstance())
        {
            TutorialPanel.Instance.HideInteractionArea();
        }

        this.Stopped = true;
    }
    
    /// <summary>
    /// Reads Stage.Instance, so a Stage must exist when this is called.
    /// </summary>
    public static void NotifyLevelEnded(LevelEndType levelEndType)
    {
        if (Stage.LevelEndedEvent != null)
        {
            Stage.LevelEndedEvent(Stage.Instance.LevelRule, levelEndType);
        }
    }

    /// <summary>
    /// Raised only through this method and passes the current level rule with the end type.
    /// </summary>
    public static void NotifyLevelGameplayEnded(LevelEndType levelEndType)
    {
        if (Stage.LevelGameplayEndedEvent != null)
        {
            Stage.LevelGameplayEndedEvent(Stage.Instance.LevelRule, levelEndType);
        }
    }
    
    /// <summary>
    /// Casts a spell or ultimate at a point. It returns without effect if the spell has no current
    /// level rule, can't be afforded or is still recharging. Otherwise it starts the recharge,
    /// takes any gem cost, snaps the point, applies the effects from one shared source and target,
    /// logs and raises SpellCast.
    /// </summary>
    public void UseSpell(Vector2 mousePosition, UpgradeRule rule)
    {
        SpellLevelRule levelRule = SpellService.GetCurrentSpellLevelRule(rule.UpgradedEntityName);
        
        if (levelRule == null)
        {
            return;
        }

        if (!this.CanAfford(rule))
        {
            return;
        }

        if (!GameState.GetRechargeProgress(rule).Done)
        {
            return;
        }
        
        // The timer is started first, so the debug override below can replace its length with half
        // a second.
        this.GameState.StartRechargeTimer(rule);
        if (Singleton<DebugSettings>.Instance.FastRecharge)
        {
            GameState.SetRechargeTime(rule, 0.5f);
        }

        int cost = SpellService.GetCost(rule);
        if (cost > 0)
        {
            Currencies.Remove(Currency.Gem, cost);
        }

        TargetingRule target = levelRule.Targeting;
        // A targeting rule snaps the click to the grid using its column and row locks; without one
        // the raw position is used.
        Vector2 source = target != null ? this.Field.AlignToGrid(mousePosition, target.ColumnLock, target.RowLock) : mousePosition;
        
        SpellService.Source.MoveTo(source);
        // Source and target are moved to the same point, so effects start and land at the cast
        // position.
        SpellService.Target.MoveTo(source);

        GameEffects.Instance.ApplyEffects(SpellService.Source, SpellService.Target, target, levelRule.Effects);
        
        this.LogUpgradeRuleEvent(rule, cost);

        if (Stage.SpellCast != null)
        {
            Stage.SpellCast(rule);
        }
    }
    
    /// <summary>
    /// Picks the analytics event: a paid ultimate also logs its gem cost and power level, a free
    /// ultimate and a spell log only the name and play time, and a troll logs PlaceUnit. Any other
    /// type logs nothing. AddTroll passes no cost, so its event falls through to the troll branch.
    /// </summary>
    private void LogUpgradeRuleEvent(UpgradeRule rule, int gemCost = 0)
    {
        if(rule.Type == UpgradeType.Ultimate && gemCost > 0)
        {
            this.LogUpgradeRuleEvent("CastUltimate", rule, "Gems", gemCost, "PowerLevel", this.GeneratedLevel.PowerLevel);
        }
        else if (rule.Type == UpgradeType.Ultimate && gemCost == 0)
        {
            this.LogUpgradeRuleEvent("CastFreeUltimate", rule);
        }
        else if (rule.Type == UpgradeType.Spell)
        {
            this.LogUpgradeRuleEvent("CastSpell", rule);
        }
        else if (rule.Type == UpgradeType.Troll)
        {
            this.LogUpgradeRuleEvent("PlaceUnit", rule);
        }
    }
    
    private void LogUpgradeRuleEvent(string eventName, UpgradeRule rule)
    {
        AnalyticsService.LogEvent(eventName, "Name", rule.UpgradedEntityName, "StagePlayTime", this.GameState.Time);
    }

    private void LogUpgradeRuleEvent(string eventName, UpgradeRule rule, string key0, object value0, string key1, object value1)
    {
        AnalyticsService.LogEvent(eventName, "Name", rule.UpgradedEntityName, "StagePlayTime", this.GameState.Time, key0, value0, key1, value1);
    }

    /// <summary>
    /// The campaign id stays -1 when the level is not in a campaign or its campaign can't be found.
    /// </summary>
    private void LogEvent(string eventName, string key0, object param0, string key1, object param1)
    {
        float analyticsId = -1;
        if (Levels.IsCampaignLevel(this.LevelRule))
        {
            CampaignRule campaignRule = Levels.GetCampaign(this.LevelRule);
            analyticsId = campaignRule != null ? campaignRule.AnalyticsId : -1;
        }
        
        AnalyticsService.LogEvent(eventName, "AnalyticsId", this.LevelRule.AnalyticsId, "Campaign", analyticsId, "StagePlayTime", this.GameState.Time, key0, param0, key1, param1);
    }

    /// <summary>
    /// Runs until Play stops all coroutines. While Fight holds, recharges tick every frame, but the
    /// clock grows by this.deltaTime only when the timer is not paused.
    /// </summary>
    private IEnumerator UpdateTime(int testCount)
    {
        this.Time = 0f;

        while (true)
        {
            if (this.Fight)
            {
                if (!this.TimerPaused)
                {
                    this.Time += this.deltaTime;
                }

                GameState.UpdateRechargeTimes();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Clearing Fight halts the clock, the recharges and the mojo income together; PauseTimer halts
    /// only the clock.
    /// </summary>
    public void PauseGameplay()
    {
        this.Fight = false;
    }

    public void PauseTimer()
    {
        this.TimerPaused = true;
    }
    
    public void ResumeTimer()
    {
        this.TimerPaused = false;
    }

    public void ResumeGameplay()
    {
        this.Fight = true;
    }

    /// <summary>
    /// Stopped is held for two frames and then released before the main loop starts.
    /// </summary>
    private IEnumerator InitLoop()
    {
        this.Stopped = true;
        yield return null;
        yield return null;
        this.Stopped = false;

        this.StartPausableCoroutine(this.Loop());
    }

    private int testCount;
    
    /// <summary>
    /// Resets the per-level state, fades the game in, starts the clock and mojo income, then spawns
    /// vikings frame by frame until Stop sets LevelCompleted.
    /// </summary>
    private IEnumerator Loop()
    {
        LoginServer.Execute("Stage/Start", ServerRequest.Default);

        this.LevelCompleted = false;
        
        this.levelState = LevelState.Playing;

        this.BossSpawned = false;
        this.Boss = null;
        this.BossObject = null;
        this.trollCounts.Clear();
        
        if (Stage.LevelSetupEvent != null)
        {
            Stage.LevelSetupEvent(this.LevelRule);
        }

        if (CameraEffect.HasInstance())
        {
            CameraEffect.Instance.ShowPlayArea(0f);
        }
        else
        {
            Log.ErrorNullRef(Tags.Game, "CameraEffect", this);
        }

        // Fight stays false until the fade-in finishes, so neither time nor mojo advances during
        // it.
        yield return FadeToBlack.Instance.ShowGame();

        this.Fight = true;

        this.GameState.StartPlay();

        // Passes the current counter and then increments it, so each level's clock gets the next
        // number.
        this.StartPausableCoroutine(this.UpdateTime(this.testCount++));

        // Income runs only when mojo is on and the rate is above zero, which also keeps
        // IncreaseMojo from dividing by zero.
        if (!this.GeneratedLevel.MojoDisabled)
        {
            if (this.GeneratedLevel.MojoPerSecond > 0f)
            {
                this.StartPausableCoroutine(this.IncreaseMojo());
            }
        }

        FSMService.Go(this.playFSM, "GamePlay");

        if (Stage.LevelStartedEvent != null)
        {
            Stage.LevelStartedEvent(this.LevelRule);
        }

        while (!this.LevelCompleted)
        {
            // After the last spawn the loop only idles; the end of the level comes from the
            // objectives in PausableUpdate.
            if (!this.GameState.AllVikingsSpawned)
            {
                int vikingCount = this.registry.FindVikings().Count;

                // SpeedUp is called on every frame that finds no vikings on the field.
                if (vikingCount == 0)
                {
                    this.GameState.SpeedUp();
                }

                // At most one spawn is taken per frame; null means none is due yet.
                SpawnTime nextSpawn = this.GameState.PopSpawn();

                if (nextSpawn != null)
                {
                    this.AddViking(nextSpawn);
                }

                var nextMilestone = this.GameState.PopMilestone();
                if (nextMilestone)
                {
                    GameOverlay.Instance.PlayWaveWarning();
                }
            }

            yield return null;
        }

        this.GameState.StopPlay();
    }

    /// <summary>
    /// A null rule logs a warning and returns false, as does a missing Stage or any other upgrade
    /// type. Ultimates use the same gem check as spells.
    /// </summary>
    public bool CanAfford(UpgradeRule rule)
    {
        if (rule == null)
        {
            Log.WarnNullRef(Tags.Game, "UpgradeRule in CanAfford", this);
            return false;
        }

        if (Stage.HasInstance())
        {
            if (rule.Type == UpgradeType.Troll)
            {
                return this.CanAffordTroll(rule);
            }

            if (rule.Type == UpgradeType.Spell)
            {
                return this.CanAffordSpell(rule);
            }

            if (rule.Type == UpgradeType.Ultimate)
            {
                return this.CanAffordSpell(rule);
            }
        }

        return false;
    }

    public void AddViking(SpawnTime nextSpawn)
    {
        UnitRule vikingRule = nextSpawn.EnemyRule;
        int lane = nextSpawn.Lane;
        int vikingLevel = nextSpawn.Level;

        this.AddViking(vikingRule, lane, vikingLevel);
    }

    /// <summary>
    /// Spawns in the column equal to the field width, which is one past the last index when columns
    /// count from zero. For a field 9 wide that is column 9, just right of column 8, moved further
    /// by the rule's spawn offset.
    /// </summary>
    public void AddViking(UnitRule vikingRule, int lane, int vikingLevel)
    {
        Grid offScreenRight = new Grid(this.Field.Size.x, lane);

        Vector2 spawnPosition = this.Field.ToWorld(offScreenRight);
        spawnPosition.x += vikingRule.VikingSpawnXOffset;

        this.AddViking(vikingRule, spawnPosition, vikingLevel);
    }

    /// <summary>
    /// Pays 5 mojo each time 5 / MojoPerSecond seconds of fight time pass. At 2 per second that is
    /// 5 mojo every 2.5 seconds. Subtracting the interval keeps the leftover time, so payouts don't
    /// drift, and at most one payout happens per frame.
    /// </summary>
    private IEnumerator IncreaseMojo()
    {
        float time = 0f;
        
        while (!this.LevelCompleted)
        {
            if (this.Fight)
            {
                time += UnityEngine.Time.deltaTime;

                float targetTime = 5f / this.GeneratedLevel.MojoPerSecond;

                if (time >= targetTime)
                {
                    this.Mojo.UpdateValueAndApparent(5 + this.Mojo.Value, false);
                    time -= targetTime;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Once a level ends, LevelCompleted is true and this returns at once until Loop starts the
    /// next level.
    /// </summary>
    protected override void PausableUpdate()
    {
        if (this.LevelCompleted)
        {
            return;
        }

        if (LevelRule == null)
        {
            return;
        }

        if (this.GeneratedLevel == null)
        {
            return;
        }

        GameObject reasonObject = null;

        if (this.levelState == LevelState.Playing)
        {
            this.gameState.Update();

            // Failure is checked first, so a frame where objectives both fail and complete counts
            // as a defeat.
            if (this.gameState.Objectives.AnyObjectivesFailed)
            {
                this.levelState = LevelState.Defeat;
                reasonObject = this.gameState.Objectives.FailureReason;
            }
            else if (this.gameState.Objectives.AllObjectivesCompleted)
            {
                this.levelState = LevelState.Victory;
            }
        }

        // Any result, including a surrender set from outside, stops the level here; Stop sets
        // LevelCompleted so the switch below runs only once.
        if (this.levelState != LevelState.Playing)
        {
            this.Stop();
        }
        
        switch (this.levelState)
        {
            case LevelState.Victory:

                // Resolves the army's unit and spell names to upgrade rules, skipping empty or
                // unknown names, and sends their ids with the end-of-stage request.
                var unlockRules = ArmyService.FindCurrentArmyData.Units
                    .Where(upgradeName => !string.IsNullOrEmpty(upgradeName))
                    .Select(upgradeName => Upgrades.UpgradeRule(upgradeName))
                    .Where(rule => rule != null);

                var unlockedUnits = unlockRules
                    .Where(rule => rule != null)
                    .Select(rule => rule.Id)
                    .ToList();

                var unlockSpells = ArmyService.FindCurrentArmyData.Spells
                    .Where(upgradeName => !string.IsNullOrEmpty(upgradeName))
                    .Select(upgradeName => Upgrades.UpgradeRule(upgradeName))
                    .Where(rule => rule != null);

                var unlockedSpells = unlockSpells
                    .Where(rule => rule != null)
                    .Select(rule => rule.Id)
                    .ToList();
                
                LoginServer.Execute("Stage/End", new EndStageRequest
                {
                    ArmyUnits = unlockedUnits,
                    ArmySpells = unlockedSpells
                });
                
                if (this.LevelRule != null)
                {
                    Levels.Complete(this.LevelRule.Name);
                }

                var totalTrollsLost = StageStats.Instance.TotalTrollsLost;
                // Stars come from trolls lost: none gives 3, one to three give 2 and more give 1.
                // For example, 2 lost gives 2 stars.
                var stars = totalTrollsLost == 0 ? 3 : totalTrollsLost <= 3 ? 2 : 1;

                this.EndLevel(reasonObject, LevelVictory.Instance.Do(stars, totalTrollsLost, false), this.levelState, stars);
                break;
            case LevelState.Defeat:
                this.EndLevel(reasonObject, LevelDefeat.Instance.Do(false), this.levelState, 0);
                break;
            case LevelState.Surrender:
                this.EndLevel(null, LevelSurrender.Instance.Do(false), this.levelState, 0);
                break;
            case LevelState.Playing:
                // Do nothing.
                break;
            default:
                // Every defined state is handled above.
                throw new ArgumentOutOfRangeException();
        }
    }

    public float WaveProgressPercent
    {
        get
        {
            // Gives the clock's share of the level's total duration, clamped to 0..1. For example,
            // 30 seconds into a 120-second level gives 0.25; with no level the time is divided by
            // 1.
            return Mathf.Clamp01(this.Time / (this.GeneratedLevel != null ? this.GeneratedLevel.TotalDuration : 1f));
        }
    }

    public bool ScriptedWin
    {
        get
        {
            return this.scriptedWin;
        }

        set
        {
            this.scriptedWin = value;
        }
    }

    public GameState GameState
    {
        get
        {
            return this.gameState;
        }
    }

    /// <summary>
    /// Logs the result and its stars, moves the play machine to "Ending", then starts the coroutine
    /// that shows the reason and runs the result action.
    /// </summary>
    private void EndLevel(GameObject reasonObject, IEnumerator action, LevelState state, int stars)
    {
        this.LogEvent("FinishStage", "Result", LeveStateToString(state), "Stars", stars);
        FSMService.Go(this.playFSM, "Ending");
        this.StartCoroutine(this.FocusOnReasonForEnd(reasonObject, action, state));
    }

    /// <summary>
    /// Any state not listed, which here is only Playing, maps to "Playing".
    /// </summary>
    private static string LeveStateToString(LevelState state)
    {
        switch (state)
        {
            case LevelState.Victory:
                return "Victory";
            case LevelState.Defeat:
                return "Defeat";
            case LevelState.Surrender:
                return "Surrender";
            default:
                return "Playing";
        }
    }

    /// <summary>
    /// On victory the trolls celebrate and the coroutine waits out the party. On a loss with a
    /// reason object it waits, then waits for the camera to finish focusing on that object.
    /// Surrender passes no object, so it goes straight to the action, which always runs last.
    /// </summary>
    private IEnumerator FocusOnReasonForEnd(GameObject reasonObject, IEnumerator action, LevelState victory)
    {
        if (victory == LevelState.Victory)
        {
            this.RaveParty();

            yield return new WaitForSeconds(Constants.Instance.RavePartyDuration);
        }
        else if (reasonObject)
        {
            yield return new WaitForSeconds(Constants.Instance.FocusDelay);
            yield return this.StartCoroutine(
                CameraEffect.Instance.FocusOn(reasonObject, Constants.Instance.FocusDuration));
        }

        this.StartCoroutine(action);
    }

    private void RaveParty()
    {
        // Each living troll with settings celebrates after a random delay between 0 and 0.25
        // seconds.
        var trolls = this.Registry.FindTrolls(Matchers.AllTrollsInGridMatcher);
        foreach (var troll in trolls)
        {
            if (!troll || troll.Dead || !troll.Settings)
            {
                continue;
            }

            troll.Settings.Celebrate(UnityEngine.Random.value * 0.25f);
        }
    }

    public void SellTroll(Troll troll)
    {
        float healthPercent = troll.HealthPercent;
        // The refund is cost times health times the sell factor, rounded to the nearest multiple
        // of 5. With cost 100, HealthPercent 0.66 and factor 0.5 it is 33, which becomes 6.6,
        // rounds to 7 and gives 35.
        int gainMojo = 5 * Mathf.RoundToInt(troll.MojoCost * healthPercent * Rules.Settings.Battle.MojoSellFactor / 5);
        // A healthier troll takes more time off its type's recharge when sold.
        float lostRecharge = Rules.Settings.Battle.CooldownSellFactor * healthPercent;

        string name = troll.UnitRule.Name;
        GameState.ReduceRechargeTime(name, lostRecharge);

        this.Mojo.UpdateValueAndApparentDelta(gainMojo, false);
        Sound.Instance.PlaySellTroll();

        MojoEffectManager.Instance.Harvest(troll.Position, gainMojo);
        if (Stage.UnitSold != null)
        {
            Stage.UnitSold(name);
        }

        // The unit is removed last because the steps above still read its position and rule.
        this.DestroyUnit(troll);
    }

    /// <summary>
    /// An occupied cell always returns null, even when forced. Unless forced, the troll must be
    /// affordable and recharged, and then its timer starts and its mojo cost is paid. Placement
    /// creates the troll at its upgrade level, counts it, spawns it, reserves the cell, logs and
    /// raises UnitPlaced.
    /// </summary>
    public Troll AddTroll(UpgradeRule rule, Grid grid, bool forced = false, float idleTime = -1)
    {
        if (this.registry.IsReserved(grid))
        {
            return null;
        }

        if (!forced)
        {
            if (!this.CanAfford(rule))
            {
                return null;
            }

            if (!GameState.GetRechargeProgress(rule).Done)
            {
                return null;
            }
        
            this.GameState.StartRechargeTimer(rule);
            if (Singleton<DebugSettings>.Instance.FastRecharge)
            {
                GameState.SetRechargeTime(rule, 0.5f);
            }

            // The cost is applied as a negative change to mojo.
            this.Mojo.UpdateValueAndApparentDelta(-UnitService.GetCost(rule), false);
        }

        UnitRule trollRule = UnitService.GetRule(rule);
        int level = Upgrades.Instance.UpgradeLevel(rule.UpgradedEntityName);

        Troll troll = this.CreateUnit<TrollAI, Troll>(trollRule, grid, Facing.Right, level);
        this.trollCounts[trollRule] = this.trollCounts.TryGetValue(trollRule) + 1;
        troll.OnSpawn(idleTime, false);
        this.registry.Reserve(grid, troll);
        
        this.LogUpgradeRuleEvent(rule);

        if (Stage.UnitPlaced != null)
        {
            Stage.UnitPlaced(troll.UnitRule.Name);
        }

        return troll;
    }

    /// <summary>
    /// Returns early with an error if no viking was created. Otherwise it spawns the viking,
    /// records it in the stage stats, reserves the cell under its position and raises
    /// VikingSpawned.
    /// </summary>
    public void AddViking(UnitRule vikingRule, Vector2 position, int vikingLevel)
    {
        Viking viking = this.CreateUnit<VikingAI, Viking>(vikingRule, position, Facing.Left, vikingLevel);
        
        if (viking == null)
        {
            Log.ErrorNullRef(Tags.Game, "Viking", this);
            return;
        }

        viking.OnSpawn(0f, true);

        StageStats.Instance.VikingAdded(viking);

        // For a lane spawn this reserves the cell in the column beyond the field.
        this.registry.Reserve(this.Field.ToGrid(position), viking);

        if (Stage.VikingSpawned != null)
        {
            Stage.VikingSpawned(viking);
        }
    }

    /// <summary>
    /// Only the row is clamped into 0..Max.y and the column is left as given. With Max.y 4, row -1
    /// becomes 0 and row 7 becomes 4.
    /// </summary>
    private TUnit CreateUnit<TAi, TUnit>(UnitRule rule, Grid grid, Facing facing, int level)
        where TAi : AI
        where TUnit : Unit
    {
        if (grid.y < 0 || grid.y > this.Field.Max.y)
        {
            grid = new Grid(grid.x, Mathf.Clamp(grid.y, 0, this.Field.Max.y));
        }

        Vector2 position = this.Field.ToWorld(grid);

        return this.CreateUnit<TAi, TUnit>(rule, position, facing, level);
    }

    /// <summary>
    /// Builds a fresh object named after the rule, adds the AI and then the unit, attaches the
    /// pooled visuals under it and links unit and AI to each other and to those visuals. The unit
    /// joins the registry before AddUnitToStage and before any attached unit is created. SpawnTime
    /// records the current clock.
    /// </summary>
    public TUnit CreateUnit<TAi, TUnit>(UnitRule rule, Vector2 position, Facing facing, int level) 
        where TAi : AI 
        where TUnit : Unit
    {
        var gameObject = new GameObject(rule.Name);
        var ai = AI.AddTo<TAi>(gameObject, rule);
        var unit = gameObject.AddComponent<TUnit>();
        var settings = PoolService.Get(rule, gameObject.transform, Vector3.zero);

        unit.AI = ai;
        unit.Settings = settings;
        ai.Unit = unit;
        ai.Settings = settings;
        unit.Level = level;
        unit.UnitRule = rule;
        unit.Facing = unit.DefaultFacing;
        unit.Position = position;
        unit.SpawnTime = this.Time;

        this.registry.Add(unit);

        unit.AddUnitToStage();

        if (rule.AttachedUnit != null)
        {
            unit.CreateAttachedUnit();
        }

        return unit;
    }

    /// <summary>
    /// The y is clamped before the pool lookup, and the projectile is given that clamped position.
    /// A failed pool lookup logs an error and returns null without touching the registry.
    /// </summary>
    public Entity CreateProjectile(EntityDesc entityDesc, Vector2 position)
    {
        Vector2 clampedPosition = this.Field.ClampY(position);
        GameObject gameObject = AssetHelper.GetFromPool(entityDesc, clampedPosition);

        if (gameObject == null)
        {
            Log.Error(Tags.Game, ErrorCode.InvalidEntityDesc, "Unable to create " + entityDesc + " at " + position, this);
            return null;
        }

        Projectile projectile = gameObject.GetComponent<Projectile>();
        projectile.Desc = entityDesc;
        projectile.Facing = projectile.DefaultFacing;
        projectile.Position = clampedPosition;

        this.registry.Add(projectile);

        return projectile;
    }
    
    public void DestroyUnit(Unit unit, bool count = true)
    {
        this.RemoveUnit(unit, count);
    }

    /// <summary>
    /// Stage removal, counts, events and the barrier effect run only when the registry actually
    /// held the unit, but the object goes back to the pool in every case. Vikings count toward
    /// VikingsRemoved only when count is true.
    /// </summary>
    public void RemoveUnit(Unit unit, bool count = true)
    {
        if (this.registry.Remove(unit))
        {
            unit.RemoveUnitFromStage();

            if (unit is Viking && count)
            {
                ++this.VikingsRemoved;

                if (Stage.VikingKilledEvent != null)
                {
                    Stage.VikingKilledEvent(unit as Viking);
                }
            }

            if (unit is Troll)
            {
                UnitRule trollRule = (unit as Troll).UnitRule;
                int trollCount = this.trollCounts.TryGetValue(trollRule);

                this.trollCounts[trollRule] = trollCount - 1;
            }

            // Losing a barrier kills every viking its matcher finds, with a Blocked death.
            if (unit.Class == UnitClass.Barrier)
            {
                var vikings = this.registry.FindVikings(Matchers.AllUnitsInGridMatcher);
                foreach (var viking in vikings)
                {
                    viking.Kill(Death.Blocked, unit.UnitRule);
                }
            }
        }

        PoolService.Destroy(unit.GameObject);
    }

    /// <summary>
    /// Only takes the projectile out of the registry.
    /// </summary>
    public void DestroyProjectile(Projectile projectile)
    {
        this.registry.Remove(projectile);
    }

    public bool CanAffordTroll(UpgradeRule rule)
    {
        // A level with mojo disabled lets any troll through, whatever its cost.
        return UnitService.GetCost(rule) <= this.Mojo.Value || (this.GeneratedLevel != null && this.GeneratedLevel.MojoDisabled);
    }

    // Return true if the spell is free or we can afford it with gems.
    public bool CanAffordSpell(UpgradeRule rule)
    {
        int cost = SpellService.GetCost(rule);
        int gemsOwned = Currencies.Get(Currency.Gem);
        // For example, cost 3 with 3 gems owned passes, and cost 4 does not.
        return cost == 0 || !(cost > gemsOwned);
    }

    /// <summary>
    /// Only sets the state; PausableUpdate ends the level on its next run.
    /// </summary>
    public void Surrender()
    {
        this.levelState = LevelState.Surrender;
    }

    /// <summary>
    /// The next PausableUpdate sees every objective completed and ends in victory, unless an
    /// objective has failed too.
    /// </summary>
    public void DebugCompleteCurrentLevel(int score)
    {
        this.gameState.Objectives.CompleteAll();
    }

    public static void KillAllVikings()
    {
        if (!Stage.HasInstance() || Stage.Instance.Registry == null)
        {
            return;
        }

        // The matches are copied to a list first, so the loop runs over a fixed list even if a
        // Kill changes the registry.
        List<Viking> vikings = Stage.Instance.Registry.FindVikings(Matchers.AllVikingsInGridMatcher).ToList();
        for (int i = 0; i < vikings.Count; i++)
        {
            Viking viking = vikings[i];

            if (viking != null)
            {
                viking.Kill(Death.Unknown);
            }
        }
    }
    
    /// <summary>
    /// Clamps a y into the band between the lane's first and last rows in world space. The first
    /// row's y is the upper bound and the last row's y the lower bound. If those are 2 and -2, a y
    /// of 3 becomes 2 and a y of -5 becomes -2.
    /// </summary>
    public Vector2 ClampY(Vector2 pos)
    {
        Vector2 min = this.Field.ToWorld(new Grid(this.GeneratedLevel.Lane.MinColumn, this.GeneratedLevel.Lane.MinRow));
        Vector2 max = this.Field.ToWorld(new Grid(this.GeneratedLevel.Lane.MaxColumn, this.GeneratedLevel.Lane.MaxRow));
        Vector2 clampedPos = this.Field.ClampY(pos);
        
        if(clampedPos.y > min.y)
        {
            clampedPos.y = min.y;
        }
        
        if(clampedPos.y < max.y)
        {
            clampedPos.y = max.y;
        }
        
        return clampedPos;
    }
}
