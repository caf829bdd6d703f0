/*
 * Wraps a server DbUpgrade with rule lookups and clock-based state. Started and Completed divide a
 * started upgrade by whether Clock.UtcNow has reached the collect time. HarvestAmount computes the
 * currency an idle producing building has accumulated since its last harvest, capped at its
 * level's capacity.
 */
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class Upgrade : ILocalizedName, ILocalizedDesc, IUpgradeName
{
	private DbUpgrade dbUpgrade;

	public Upgrade(DbUpgrade dbUpgrade)
	{
		// Goes through the setter so UpgradeName and NextLevelEndTime are derived from the record.
		DbUpgrade = dbUpgrade;
	}

	public UpgradeId Id
	{
		get { return dbUpgrade._id; }
	}

	public string UpgradeName { get; private set; }
	public System.DateTime NextLevelEndTime { get; private set; }
	public int Level => dbUpgrade.Level;

	public string NameLocalizationKey
	{
		get { return LocalizationUtil.CreateNamedRuleString(UpgradeName); }
		set
		{
			/* automatically set from Id, no need to explicitly set */
		}
	}

	public string DescLocalizationKey
	{
		get { return LocalizationUtil.CreateDescRuleString(UpgradeName); }
		set
		{
			/* automatically set from Id, no need to explicitly set */
		}
	}

	public bool Completed
	{
		// Completed and Started never hold together: once the clock reaches the collect time, a
		// started upgrade moves from Started to Completed.
		get { return dbUpgrade.Started && Clock.UtcNow >= NextLevelEndTime; }
	}

	public bool Started
	{
		get { return dbUpgrade.Started && Clock.UtcNow < NextLevelEndTime; }
	}

	public System.DateTime HarvestedAt { get { return dbUpgrade.HarvestedAt.ToUniversalTime(); } }
	
	public CurrencyValue HarvestAmount
	{
		get
		{
			// A building that is upgrading or waiting to be collected yields nothing.
			if (Started || Completed)
				return CurrencyValue.None;
			var timeSinceHarvested = (Clock.UtcNow - HarvestedAt);
			// Truncated to whole seconds; 89.9 seconds counts as 89.
			var totalSeconds = Mathf.FloorToInt((float)timeSinceHarvested.TotalSeconds);

			var levelRule = BuildingService.LevelRule(this);
			if(levelRule == null)
				return CurrencyValue.None;
			
			var harvest = new CurrencyValue { Type = levelRule.Currency };

			// Automatically resource generating buildings do not have a capacity.
			if (levelRule.CurrencyCapacity == 0)
				return harvest;

			// For example, 0.5 per second over 90 seconds with 10 stored gives 45 + 10 = 55; with
			// capacity 50, the clamp returns 50.
			var totalResources = Mathf.FloorToInt(levelRule.CurrencyPerSecond * totalSeconds) + CurrencyAmount;
			var clampedResources = Mathf.Clamp(totalResources, 0, levelRule.CurrencyCapacity);
			harvest.Value = clampedResources;
			return harvest;
		}
	}



	public int CurrencyAmount { get { return dbUpgrade.CurrencyAmount; } }

	public UpgradeRule Rule
	{
		get
		{
			return Rules.Upgrades.TryGetValue(UpgradeName);
		}
	}

	public UpgradeLevelRule LevelRule
	{
		get
		{
			// Levels 0 and 1 both map to Levels[0], and level 3 maps to index 2.
			var index = Mathf.Max(0, Level - 1);
			return Rule.Levels[index];
		}
	}

	public DbUpgrade DbUpgrade
	{
		// Set-only. Each assignment recomputes the name and end time. ToUniversalTime treats Local
		// or Unspecified values as local time and leaves Utc values unchanged.
		set
		{
			dbUpgrade = value;
			UpgradeName = dbUpgrade._id.ToString();
			NextLevelEndTime = dbUpgrade.CollectableAt.ToUniversalTime();
		}
	}

	public override string ToString()
	{
		return RestTools.ToJson(dbUpgrade);
	}

	/// <summary>
	/// Returns the enum's 0 value when no rule matches UpgradeName.
	/// </summary>
	public UpgradeType Type => Rule?.Type ?? 0;
}
