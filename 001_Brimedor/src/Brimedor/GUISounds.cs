using System;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// The audio items of the user interface's sounds, set in the inspector of Sound.
	/// </summary>
	[Serializable]
	public class GUISounds
	{
		[Audio] public string Click;
		[Audio] public string OpenWindow;
		[Audio] public string CloseWindow;
		[Audio] public string Select;
		[Audio] public string PurchaseGems;
		[Audio] public string SpendGems;
		[Audio] public string Fight;
		[Audio] public string PlacementFailed;
		[Audio] public string Placement;
		[Audio] public string SellTroll;
	}
}
