/*
 * Drives a boss health slider from game events. Start subscribes to three stage events: a spawn of
 * a Boss-class viking stores it in BossViking, and its death or the end of the level clears it.
 * Each pausable update calls UpdateLayout, which shows the tracked boss's hit points as a fraction
 * of its maximum, or a full bar when no boss is tracked.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BossProgressbarState : ProgressbarState
{
	[SerializeField]
	private Slider slider;

	public Viking BossViking { get; set; }

	public override void Start()
	{
	    base.Start();
		Stage.LevelEndedEvent += InstanceOnLevelEndedEvent;
		Stage.VikingSpawned += InstanceOnVikingSpawned;
		Stage.VikingKilledEvent += InstanceOnVikingKilledEvent;
	}

	private void InstanceOnVikingKilledEvent(Viking viking)
	{
		// Only the tracked boss empties the bar, so kills of ordinary vikings leave it unchanged.
		if (BossViking != null && BossViking == viking)
		{
			this.slider.value = 0f;
			BossViking = null;
		}
	}

	private void InstanceOnLevelEndedEvent(TrollsModel.Rules.LevelRule levelDesc, LevelEndType levelEndType)
	{
		BossViking = null;
	}

	private void InstanceOnVikingSpawned(Viking viking)
	{
		if (viking.Class == UnitClass.Boss)
		{
			BossViking = viking;
		}
	}
	
	public override void PausableUpdate()
	{
		UpdateLayout();
	}

	protected override void UpdateLayout()
	{
		if (BossViking != null)
		{
			float max = BossViking.MaxHitPoints;
			float current = BossViking.HitPoints;
			// Both values are floats, so the ratio is fractional: 30 of 120 hit points gives 0.25.
			this.slider.value = current/max;
		}
		else
		{
			this.slider.value = 1f;
		}
	}
}
