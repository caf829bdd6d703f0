/*
 * Fills a formatted food label when the collected mojo changes, but only while the state's content
 * is active. Start subscribes to the mojo-changed event, and UpdateLayout calls the same handler
 * with the current total. The label gets a four-item argument array of two color hex strings and
 * two counts.
 */
using Brimedor;
using System;
using UnityEngine;

[Serializable]
public class FoodProgressbarState : ProgressbarState
{
	[SerializeField]
	private ObjectFormatLabel foodLabel;

    [SerializeField]
    private Color firstFoodColor = Color.white;

    [SerializeField]
    private Color secondFoodColor = Color.blue;

    [SerializeField]
    private Color completedColor = Color.green;

	public override void Start()
	{
        base.Start();
		StageStats.CollectedMojoChanged += OnMojoChanged;
	}

    public override void PausableUpdate()
	{
	}

	private void OnMojoChanged(int collectedMojo)
	{
		if (IsContentActive)
		{
			int first = 0;
			int second = 0;
		    
			// The order here matches ObjectFormatLabel, which passes the array as positional
			// format arguments: color, count, color, count.
			var args = new object[] { firstFoodColor.ToNGUIHex(), first, secondFoodColor.ToNGUIHex(), second };

			// When the two counts are equal, both color slots are replaced by completedColor so
			// the label reads as finished.
			if (first == second)
			{
				var hex = completedColor.ToNGUIHex();
				args[0] = hex;
				args[2] = hex;
			}

			this.foodLabel.Value = args;
			this.foodLabel.UpdateLayout();
		}
	}

	protected override void UpdateLayout()
	{
		OnMojoChanged(Singleton<StageStats>.Instance.CollectedMojo);
	}
}
