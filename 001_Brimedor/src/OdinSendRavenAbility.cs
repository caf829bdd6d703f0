/*
 * Accepts any arguments. On action it waits one frame in a pausable coroutine, then reports the
 * action finished.
 */
using System;
using System.Collections;
using UnityEngine;

public class OdinSendRavenAbility : Ability
{
	public OdinSendRavenAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		bool result = true;
		return result;
	}

	protected override void DoAction()
	{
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
