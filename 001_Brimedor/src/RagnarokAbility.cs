using UnityEngine;

public class RagnarokAbility : Ability
{
	public RagnarokAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		// The base check's result is ignored, so this is always valid.
		if (!base.IsValid(args))
		{
		}
		bool result = true;
		return result;
	}

	protected override void DoCast()
	{
		base.DoCast();
	}

	protected override void DoAction()
	{
		base.DoAction();
	}
}
