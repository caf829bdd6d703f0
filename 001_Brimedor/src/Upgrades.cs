using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// The player's upgrades as the server reports them, and the rules for starting, speeding up and
/// collecting them. Levels[i] of an upgrade rule is the step from level i to level i + 1.
/// </summary>
public class Upgrades : Singleton<Upgrades>
{
	public static event Action<Upgrade> UpgradeStarted;
	public static event Action<Upgrade> UpgradeCompleted;
	public static event Action<Upgrade> UpgradeCollected;
	public static event Action<int> WorkerCountChanged;

	public static List<Upgrade> CurrentUpgrades = new List<Upgrade>();

	/// <summary>
	/// Every player has one worker for free; the server reports more once they are hired.
	/// </summary>
	private static int workers = 1;

	/// <summary>
	/// Started upgrades whose completion has not been announced yet.
	/// </summary>
	private static readonly List<Upgrade> running = new List<Upgrade>();

	/// <summary>
	/// Merges the server's records; a record that starts an upgrade raises UpgradeStarted and one
	/// that raises the level raises UpgradeCollected.
	/// </summary>
	public static void UpdateFromDb(List<DbUpgrade> dbUpgrades, DbEvent dbEvent)
	{
		foreach (var dbUpgrade in dbUpgrades)
		{
			var upgrade = CurrentUpgrades.FirstOrDefault(current => current.Id == dbUpgrade._id);
			if (upgrade == null)
			{
				upgrade = new Upgrade(dbUpgrade);
				CurrentUpgrades.Add(upgrade);
				if (upgrade.Started)
					running.Add(upgrade);
				continue;
			}

			var wasStarted = upgrade.Started || upgrade.Completed;
			var oldLevel = upgrade.Level;
			upgrade.DbUpgrade = dbUpgrade;

			if (upgrade.Level > oldLevel)
			{
				running.Remove(upgrade);
				if (UpgradeCollected != null)
					UpgradeCollected(upgrade);
			}
			else if (!wasStarted && upgrade.Started)
			{
				running.Add(upgrade);
				if (UpgradeStarted != null)
					UpgradeStarted(upgrade);
			}
		}
	}

	public static void UpdateWorkersFromDb(int count)
	{
		workers = count;
		if (WorkerCountChanged != null)
			WorkerCountChanged(count);
	}

	/// <summary>
	/// Announces each started upgrade once its time has passed.
	/// </summary>
	[UsedImplicitly]
	private void Update()
	{
		for (var i = running.Count - 1; i >= 0; i--)
		{
			var upgrade = running[i];
			if (upgrade.Started)
				continue;
			running.RemoveAt(i);
			if (upgrade.Completed && UpgradeCompleted != null)
				UpgradeCompleted(upgrade);
		}
	}

	public static UpgradeRule UpgradeRule(Upgrade upgrade)
	{
		return upgrade != null ? UpgradeRule(upgrade.UpgradeName) : null;
	}

	public static UpgradeRule UpgradeRule(string upgradeName)
	{
		return string.IsNullOrEmpty(upgradeName) ? null : Rules.Upgrades.TryGetValue(upgradeName);
	}

	/// <summary>
	/// The rule of the step from the given level to the next; null past the last level.
	/// </summary>
	public static UpgradeLevelRule FindNextUpgradeLevelRule(string upgradeName, int level)
	{
		var rule = UpgradeRule(upgradeName);
		if (rule == null || rule.Levels == null || level < 0 || level >= rule.Levels.Count)
			return null;
		return rule.Levels[level];
	}

	public static int SecondsLeft(Upgrade upgrade)
	{
		return Mathf.Max(0, Mathf.CeilToInt((float)(upgrade.NextLevelEndTime - Clock.UtcNow).TotalSeconds));
	}

	/// <summary>
	/// Example: 3700 seconds gives "1h 1m" and 59 seconds gives "59s".
	/// </summary>
	public static string FormatedProgressString(int seconds)
	{
		var time = TimeSpan.FromSeconds(Mathf.Max(0, seconds));
		if (time.TotalDays >= 1)
			return string.Format("{0}d {1}h", (int)time.TotalDays, time.Hours);
		if (time.TotalHours >= 1)
			return string.Format("{0}h {1}m", time.Hours, time.Minutes);
		if (time.TotalMinutes >= 1)
			return string.Format("{0}m {1}s", time.Minutes, time.Seconds);
		return string.Format("{0}s", time.Seconds);
	}

	public Upgrade Upgrade(string upgradeName)
	{
		return CurrentUpgrades.FirstOrDefault(upgrade => upgrade.UpgradeName == upgradeName);
	}

	public Upgrade Upgrade(UpgradeRule rule)
	{
		return rule != null ? Upgrade(rule.Name) : null;
	}

	public int UpgradeLevel(string upgradeName)
	{
		var upgrade = Upgrade(upgradeName);
		return upgrade != null ? upgrade.Level : 0;
	}

	public bool AnyCompleted
	{
		get { return CurrentUpgrades.Any(upgrade => upgrade.Completed); }
	}

	public bool AnyAvailableUpgrades
	{
		get { return CurrentUpgrades.Any(upgrade => CanUpgrade(upgrade) && AvailableWorkers(upgrade.Type) > 0 && UpgradeCost(upgrade).CanAfford()); }
	}

	public IEnumerable<Upgrade> CompletedUpgrades
	{
		get { return CurrentUpgrades.Where(upgrade => upgrade.Completed); }
	}

	public IEnumerable<Upgrade> InProgressUpgrades
	{
		get { return CurrentUpgrades.Where(upgrade => upgrade.Started); }
	}

	public IEnumerable<Upgrade> InProgressOrCompletedUpgrades
	{
		get { return CurrentUpgrades.Where(upgrade => upgrade.Started || upgrade.Completed); }
	}

	public int Workers
	{
		get { return workers; }
	}

	/// <summary>
	/// Buildings are built by the workers. Every other type is upgraded one at a time in each built
	/// village entity that handles it, e.g. units in the barracks. An upgrade holds its place until
	/// it is collected.
	/// </summary>
	public int AvailableWorkers(UpgradeType type)
	{
		if (type == UpgradeType.Worker)
			type = UpgradeType.Building;
		var places = type == UpgradeType.Building
			? Workers
			: Rules.VillageEntities.Values.Count(entity => entity.IsAnyUpgradeType(type) && UpgradeLevel(entity.UpgradeName) > 0);
		return places - InProgressOrCompletedUpgrades.Count(upgrade => upgrade.Type == type);
	}

	public bool IsUnlocked(UpgradeRule rule)
	{
		return rule != null && UpgradeLevel(rule.Name) > 0;
	}

	/// <summary>
	/// The upgrade that still has to reach a level before this one can go on; null when nothing
	/// is missing.
	/// </summary>
	public RequiredUpgrade RequiredUpgrade(Upgrade upgrade)
	{
		return upgrade != null ? RequiredUpgrade(upgrade.UpgradeName, upgrade.Level) : null;
	}

	public RequiredUpgrade RequiredUpgrade(string upgradeName, int level)
	{
		var levelRule = FindNextUpgradeLevelRule(upgradeName, level);
		if (levelRule == null || string.IsNullOrEmpty(levelRule.RequiresUpgrade))
			return null;
		var required = Upgrade(levelRule.RequiresUpgrade);
		if (required != null && required.Level >= levelRule.RequiresLevel)
			return null;
		return new RequiredUpgrade { Upgrade = required, Level = levelRule.RequiresLevel };
	}

	public UpgradeRule RequiredUpgradeRule(Upgrade upgrade)
	{
		var required = RequiredUpgrade(upgrade);
		return required != null ? UpgradeRule(required.Upgrade) : null;
	}

	/// <summary>
	/// True when nothing runs on the upgrade, a next level exists and its requirement is met; the
	/// cost and the workers are checked when it is started.
	/// </summary>
	public bool CanUpgrade(Upgrade upgrade)
	{
		return upgrade != null && !upgrade.Started && !upgrade.Completed &&
			FindNextUpgradeLevelRule(upgrade.UpgradeName, upgrade.Level) != null && RequiredUpgrade(upgrade) == null;
	}

	public bool CanUnlock(Upgrade upgrade)
	{
		return upgrade != null && upgrade.Level == 0 && CanUpgrade(upgrade);
	}

	public bool CanCollect(Upgrade upgrade)
	{
		return upgrade != null && upgrade.Completed;
	}

	public bool IsCollectable(string upgradeName)
	{
		return CanCollect(Upgrade(upgradeName));
	}

	public int MaxUpgradeLevel(UpgradeType type)
	{
		return CurrentUpgrades.Where(upgrade => upgrade.Type == type).Select(upgrade => upgrade.Level).DefaultIfEmpty().Max();
	}

	public int UpgradeTypeMinLevelCount(UpgradeType type, int minLevel)
	{
		return CurrentUpgrades.Count(upgrade => upgrade.Type == type && upgrade.Level >= minLevel);
	}

	/// <summary>
	/// While an upgrade runs this is the gem price of finishing it now; otherwise the price of the
	/// next level, in gems when it has one and else in gold.
	/// </summary>
	public CurrencyValue UpgradeCost(Upgrade upgrade)
	{
		if (upgrade == null)
			return CurrencyValue.None;
		var levelRule = FindNextUpgradeLevelRule(upgrade.UpgradeName, upgrade.Level);
		if (levelRule == null)
			return CurrencyValue.None;
		if (upgrade.Started || upgrade.Completed)
			return new CurrencyValue(Currency.Gems, levelRule.FreeSpeedup ? 0 : GemCost.SecondsToGems(SecondsLeft(upgrade)));
		return levelRule.GemCost > 0
			? new CurrencyValue(Currency.Gems, levelRule.GemCost)
			: new CurrencyValue(Currency.Gold, levelRule.GoldCost);
	}

	/// <summary>
	/// The server takes the cost and starts the timer; UpgradeStarted is raised from its reply.
	/// </summary>
	public void StartUpgrade(Upgrade upgrade)
	{
		var levelRule = FindNextUpgradeLevelRule(upgrade.UpgradeName, upgrade.Level);
		if (levelRule == null)
			return;
		LoginServer.Execute("Upgrades/Start", new StartUpgradeRequest { UpgradeId = upgrade.Id, Seconds = levelRule.UpgradeTime });
	}

	/// <summary>
	/// The server takes the gems UpgradeCost names and ends the timer now; the upgrade is then
	/// collected at once, whatever this device's clock says.
	/// </summary>
	public void SpeedUpUpgrade(Upgrade upgrade, Action done)
	{
		LoginServer.Execute("Upgrades/SpeedUp", new UpgradeRequest { UpgradeId = upgrade.Id }, response => Collect(upgrade, done));
	}

	/// <summary>
	/// Only a completed upgrade is collected.
	/// </summary>
	public void CollectUpgrade(Upgrade upgrade, Action done = null)
	{
		if (CanCollect(upgrade))
			Collect(upgrade, done);
	}

	/// <summary>
	/// done runs once the server has raised the level.
	/// </summary>
	private static void Collect(Upgrade upgrade, Action done)
	{
		LoginServer.Execute("Upgrades/Collect", new UpgradeRequest { UpgradeId = upgrade.Id }, response =>
		{
			if (done != null)
				done();
		});
	}

	public string FormatedLevelString(Upgrade upgrade)
	{
		return upgrade != null ? string.Format("Level {0}", upgrade.Level) : string.Empty;
	}
}
