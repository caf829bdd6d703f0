/*
 * Picks a random wounded troll as the target when a cast arrives without one. On action it points
 * the ability at a fixed world position and finishes after one frame. That position comes from
 * grid (1, -1), converted once in Start.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class LokiAbility : Ability
{
	private Vector2 startPosition;

	public LokiAbility()
	{
	}

	protected void Start()
	{
		Grid grid = new Grid(1, -1);
		this.startPosition = PausableSingleton<Stage>.Instance.Field.ToWorld(grid);
	}

	public override bool IsValid(AbilityArgs args)
	{
		bool result = false;
		return result;
	}

	private Unit GetTarget()
	{
		Unit result = null;
		List<Troll> list = PausableSingleton<Stage>.Instance.Registry.FindTrolls().ToList<Troll>();
		// Full-health trolls are dropped; Approximately tolerates float rounding, so a percent of
		// 0.9999999 still counts as full.
		list.RemoveAll((Troll troll) => Mathf.Approximately(troll.HealthPercent, 1f));
		if (list.Count > 0)
		{
			result = list[UnityEngine.Random.Range(0, list.Count)];
		}
		return result;
	}

	protected override void DoCast()
	{
		if (!this.Args.Target)
		{
			this.Args.Target = this.GetTarget();
			if (this.Args.Target is Troll)
			{
			}
		}
		base.DoCast();
	}

	protected override void DoAction()
	{
		this.Args.Position = this.startPosition;
		base.DoAction();
		base.StartPausableCoroutine(this.Action());
	}

	private IEnumerator Action()
	{
		yield return null;
		this.OnFinishedAction();
		yield break;
	}
}
