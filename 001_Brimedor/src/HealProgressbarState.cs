/*
 * Shows an incoming-heal slider on every pausable update, and does nothing until a Stage instance
 * exists. When there is no positive heal amount, the slider stays full.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HealProgressbarState : ProgressbarState
{
	[SerializeField]
	private Slider slider;    
    
	public override void PausableUpdate()
	{
		UpdateLayout();
	}

	protected override void UpdateLayout()
	{
		if (!Stage.HasInstance())
		{
			return;
		}

		var incomingHealAmount = 0;

		if (incomingHealAmount > 0)
		{
			var max = incomingHealAmount;
			var current = 0;
			this.slider.value = current/max;
		}
		else
		{
			slider.value = 1f;
		}
	}
}
