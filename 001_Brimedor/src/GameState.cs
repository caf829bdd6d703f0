/*
 * Holds the running state of one level: elapsed time, how far the spawn and milestone schedules
 * have been consumed, and a Setup, Playing, Done lifecycle. It also keeps a static list of
 * recharge timers for troll, spell and ultimate upgrades. StartPlay must run first, because it
 * refills the timers from the upgrade rules and moves Setup to Playing. Time is set from outside,
 * and PopSpawn and PopMilestone compare it against the level's schedules. The timer list is
 * static, so every GameState shares it until StartPlay or Clear empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Brimedor;

public class GameState
{
	public GameState(GeneratedLevel generatedLevel)
	{
		this.GeneratedLevel = generatedLevel;
		this.Objectives = new GameObjectives(generatedLevel.Objectives);
	}

	public GeneratedLevel GeneratedLevel { get; private set; }
	
	public GameObjectives Objectives { get; private set; }

	public float Time { get; set; }

	public GameState.GameStateType State
	{
		get { return this.state; }
	}

	public void StartPlay()
	{
		GameState.InitializeRechargeTimes();
		// The state only moves forward: a second StartPlay reinitialises the timers but leaves
		// Playing or Done untouched.
		if (this.State == GameState.GameStateType.Setup)
			this.state = GameState.GameStateType.Playing;
	}

	public void StopPlay()
	{
		if (this.State == GameState.GameStateType.Playing)
			this.state = GameState.GameStateType.Done;
	}

	public bool AllVikingsSpawned
	{
		get
		{
			// Outside Playing this reports false, so NextSpawn still returns the next entry during
			// Setup or Done.
			if (this.State != GameState.GameStateType.Playing)
				return false;
			return this.nextSpawnIndex >= this.GeneratedLevel.Spawns.Count;
		}
	}

	public void SpeedUp()
	{
		SpawnTime nextSpawn = this.NextSpawn;
		if (nextSpawn == null)
			return;
		// Jumps the clock to two seconds before the next spawn: with the next spawn at 30 and Time
		// at 10, Time becomes 28. At 28 or later nothing changes, so the clock never moves back.
		float speedUpTime = nextSpawn.Time - 2f;
		if (this.Time >= speedUpTime)
			return;
		this.Time = speedUpTime;
	}

	public SpawnTime PopSpawn()
	{
		// Returns at most one spawn per call, in list order, and only once Time has reached it.
		// With spawns at 5 and 10 and Time at 7, the first call gives the first entry and the
		// second gives null. A caller that loops until null catches every spawn that is due;
		// ElementAtOrDefault gives null past the end.
		SpawnTime spawnTime = this.GeneratedLevel.Spawns.ElementAtOrDefault<SpawnTime>(this.nextSpawnIndex);
		if (spawnTime == null)
			return null;
		if (this.Time < spawnTime.Time)
			return null;
		++this.nextSpawnIndex;
		return spawnTime;
	}

	public bool PopMilestone()
	{
		// Works like PopSpawn but only reports that the next milestone time was passed, one
		// milestone per call.
		List<float> milestones = this.GeneratedLevel.Milestones;
		if (this.nextMilestoneIndex >= milestones.Count)
			return false;
		float milestone = milestones.ElementAt<float>(this.nextMilestoneIndex);
		if (this.Time < milestone)
			return false;
		++this.nextMilestoneIndex;
		return true;
	}

	public void Update()
	{
		this.Objectives.CheckAll();
	}

	/// <summary>
	/// Countdown for one upgradeable entity, matched by its upgraded entity name. The first
	/// constructor starts it at the initial recharge time for its type, and any other type leaves
	/// it at 0, which reads as ready.
	/// </summary>
	public class RechargeTimer
	{
		public readonly string EntityName;
		public float RechargeTimeLeft;

		public RechargeTimer(UpgradeRule rule)
		{
			this.EntityName = rule.UpgradedEntityName;
			switch (rule.Type)
			{
				case UpgradeType.TrollInfo:
					this.RechargeTimeLeft = UnitService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;
				case UpgradeType.SpellInfo:
					this.RechargeTimeLeft = SpellService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;
				case UpgradeType.Ultimate:
					this.RechargeTimeLeft = SpellService.GetInitialRechargeTime(rule.UpgradedEntityName);
					break;
			}
		}

		public RechargeTimer(UpgradeRule rule, float rechargeTimeLeft)
		{
			this.EntityName = rule.UpgradedEntityName;
			this.RechargeTimeLeft = rechargeTimeLeft;
		}
	}

	private const float MaxSpawnDelayWhenLevelIsEmpty = 2.0f;
	/// <summary>
	/// Static, so shared across all GameState instances and read by static helpers without needing
	/// a GameState.
	/// </summary>
	private static readonly List<GameState.RechargeTimer> RechargeTimes = new List<GameState.RechargeTimer>();
	private GameState.GameStateType state;
	private int nextSpawnIndex;
	private int nextMilestoneIndex;

	public enum GameStateType
	{
		Setup,
		Playing,
		Done,
	}

	public SpawnTime NextSpawn
	{
		get
		{
			if (this.AllVikingsSpawned)
				return null;
			return this.GeneratedLevel.Spawns.ElementAtOrDefault<SpawnTime>(this.nextSpawnIndex);
		}
	}

	public static GameState.RechargeTimer FindRechargeTime(UpgradeRule rule)
	{
		for (int index = 0; index < GameState.RechargeTimes.Count; ++index)
		{
			GameState.RechargeTimer rechargeTimer = GameState.RechargeTimes[index];
			if (rechargeTimer.EntityName == rule.UpgradedEntityName)
				return rechargeTimer;
		}
		return null;
	}

	public static GameState.RechargeTimer FindRechargeTime(string entityName)
	{
		for (int index = 0; index < GameState.RechargeTimes.Count; ++index)
		{
			GameState.RechargeTimer rechargeTimer = GameState.RechargeTimes[index];
			if (rechargeTimer.EntityName == entityName)
				return rechargeTimer;
		}
		return null;
	}

	public static Progress GetRechargeProgress(UpgradeRule rule)
	{
		// A null rule shows as empty, while a rule with no timer, or one whose time has run out,
		// shows as full.
		if (rule == null)
			return Progress.Empty;
		GameState.RechargeTimer rechargeTime = GameState.FindRechargeTime(rule);
		if (rechargeTime == null)
			return Progress.Full;
		float rechargeTimeLeft = rechargeTime.RechargeTimeLeft;
		int fullRechargeTime = GameState.GetRechargeTime(rule);
		if (rechargeTimeLeft > 0f)
		{
			Progress progress = new Progress();
			progress.Done = false;
			// Percent is the fraction already recharged: 4 seconds left of 10 gives 1 - 0.4 = 0.6.
			progress.Percent = 1f - Mathf.Clamp01(rechargeTimeLeft / fullRechargeTime);
			return progress;
		}
		return Progress.Full;
	}

	private static int GetRechargeTime(UpgradeRule rule)
	{
		switch (rule.Type)
		{
			case UpgradeType.TrollInfo:
				return UnitService.GetRechargeTime(rule.Name);
			case UpgradeType.SpellInfo:
				return SpellService.GetRechargeTime(rule.Name);
			case UpgradeType.Ultimate:
				return SpellService.GetRechargeTime(rule.Name);
			default:
				return 0;
		}
	}

	private static void InitializeRechargeTimes()
	{
		GameState.RechargeTimes.Clear();
		RuleDictionary<UpgradeRule> upgrades = Rules.Upgrades;

		// Type is treated as flags: any rule with at least one of the three bits set gets a timer.
		IEnumerable<UpgradeRule> rules = upgrades
			.Values.Where<UpgradeRule>(rule => (rule.Type & (UpgradeType.TrollInfo | UpgradeType.SpellInfo | UpgradeType.Ultimate)) > 0);
		foreach (UpgradeRule rule in rules)
			GameState.RechargeTimes.Add(new GameState.RechargeTimer(rule));
	}

	public static void SetRechargeTime(UpgradeRule rule, float time)
	{
		// Updates the existing timer or adds a new one, so a time can be set even before StartPlay
		// has filled the list.
		GameState.RechargeTimer rechargeTime = GameState.FindRechargeTime(rule);
		if (rechargeTime != null)
			rechargeTime.RechargeTimeLeft = time;
		else
			GameState.RechargeTimes.Add(new GameState.RechargeTimer(rule, time));
	}

	public static void ReduceRechargeTime(string entityName, float factor)
	{
		GameState.RechargeTimer rechargeTime = GameState.FindRechargeTime(entityName);
		int fullRechargeTime = Brimedor.UnitService.GetRechargeTime(entityName);
		if (rechargeTime == null)
			return;
		// Removes a fraction of the full recharge time, floored at 0: a full time of 20, a factor
		// of 0.25 and 12 seconds left give 7.
		rechargeTime.RechargeTimeLeft = Mathf.Max(0f, rechargeTime.RechargeTimeLeft - fullRechargeTime * factor);
	}

	public static void UpdateRechargeTimes()
	{
		int count = GameState.RechargeTimes.Count;
		for (int index = 0; index < count; ++index)
		{
			GameState.RechargeTimer rechargeTime = GameState.RechargeTimes[index];
			// Each call takes one frame's deltaTime off every timer and stops at 0, so it should
			// run once per frame.
			rechargeTime.RechargeTimeLeft = Mathf.Max(rechargeTime.RechargeTimeLeft - UnityEngine.Time.deltaTime, 0.0f);
		}
	}

	public void Clear()
	{
		// Empties the static list for every GameState, after which lookups find no timer, so
		// entities read as ready and progress reports full.
		GameState.RechargeTimes.Clear();
	}

	public void ResetRechargeProgress(UpgradeRule rule)
	{
		// Zero left means the entity reads as ready at once.
		GameState.SetRechargeTime(rule, 0.0f);
	}

	public void StartRechargeTimer(UpgradeRule rule)
	{
	    // Restarts the countdown at the full recharge time for the rule's type.
	    var rechargeTime = GameState.GetRechargeTime(rule);
		GameState.SetRechargeTime(rule, rechargeTime);
	}
}
