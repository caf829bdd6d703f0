/*
 * Places a column highlight bar and a row highlight bar at the mouse cell. This happens only while
 * gridFSM has targetFlag set, SuppressShowing is off and the mouse is over the board; otherwise
 * both bars are hidden every frame. The dragged ability's targeting flags choose which bars
 * appear: the Y bit drives the column bar and the X bit drives the row bar. Start fills in missing
 * bars from GridHighlight's static instances and hides the bars whenever a level starts or ends.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

public class GridHighlights : Singleton<GridHighlights>
{
	/// <summary>
	/// When true, Update hides both bars even while targeting is active.
	/// </summary>
	public bool SuppressShowing;
	[SerializeField] private FlagDesc targetFlag;

	[SerializeField] private GridHighlight gridColumnHighlight;
	[SerializeField] private GridHighlight gridRowHighlight;
	[SerializeField] private FSMDesc gridFSM;

	public void HideHighlights()
	{
		if (gridColumnHighlight)
			gridColumnHighlight.Hide();

		if (gridRowHighlight)
			gridRowHighlight.Hide();
	}

	public void UpdateHighlights(int gridX, int gridY, TargetingFlag targetingFlag)
	{
		UpdateHighlight(gridColumnHighlight, gridX, gridY, targetingFlag, TargetingFlag.Y);
		UpdateHighlight(gridRowHighlight, gridX, gridY, targetingFlag, TargetingFlag.X);
	}

	private static void UpdateHighlight(GridHighlight highlight, int gridX, int gridY, TargetingFlag targetingFlag, TargetingFlag barFlag)
	{
		// A bar shows only if every bit of barFlag is set. For example, flags holding only Y place
		// the column bar and hide the row bar, and flags holding X and Y place both bars.
		if ((targetingFlag & barFlag) == barFlag)
			highlight.Place(gridX, gridY);
		else
			highlight.Hide();
	}

	[UsedImplicitly]
	public void Start()
	{
		if (gridRowHighlight == null)
			gridRowHighlight = GridHighlight.InstanceX;

		if (gridColumnHighlight == null)
			gridColumnHighlight = GridHighlight.InstanceY;

		HideHighlights();
		Stage.LevelEndedEvent += (dummy1, dummy2) => HideHighlights();
		Stage.LevelStartedEvent += desc => HideHighlights();
	}

	private void Update()
	{
		if (gridFSM != null 
		    && gridFSM.HasFlag(targetFlag) 
		    && !SuppressShowing 
		    && Singleton<Layout>.Instance.ContainsMouse())
		{
			var abilityFlags = Drag.Instance.DraggedAbilityVisualFlags;
			var position     = Layout.Instance.MouseToGrid();
			UpdateHighlights(position.x, position.y, abilityFlags);
			return;
		}
		
		HideHighlights();
	}
}
