/*
 * Turns pointer events into grid-cell events. OnPointerDown and OnPointerUp go through OnPress.
 * When the object is active and enabled and inputStateNames is current, OnPress raises GridPressed
 * or GridReleased for the cell under the mouse if the mouse is inside the Layout board area, and
 * BackgroundPressed or BackgroundReleased if it is not. While a press is held, Update polls the
 * mouse cell every frame. OnDrag goes to OnHover, which raises GridHover for the current cell.
 */
using System;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

public class GridClick : Singleton<GridClick>
{
	public static event Action<Grid> GridPressed;
	public static event Action<Grid> GridReleased;
	public static event Action<Grid> GridDragged;
	public static event Action<Grid> GridHover;

	public static event Action BackgroundPressed;
	public static event Action BackgroundReleased;

	[SerializeField] private FSMStates inputStateNames;
	
	/// <summary>
	/// (-1, -1) is the no-cell marker, and a release sets it again.
	/// </summary>
	private Grid lastDrag = new Grid(-1, -1);
	private bool pressing = false;

	void Update()
	{
		if (!pressing)
			return;

		Grid mouseGrid = Singleton<Layout>.Instance.MouseToGrid();
		// Drag events fire only when the cell changes, so holding still inside one cell raises
		// nothing.
		if (mouseGrid.Equals(lastDrag))
			return;

		lastDrag = mouseGrid;
		if (GridDragged != null)
			GridDragged.Invoke(mouseGrid);
	}

	public void OnHover(bool isDown)
	{
		// With no subscribers, the grid lookup is skipped entirely.
		if (GridHover == null)
			return;

		Grid mouseGrid = Singleton<Layout>.Instance.MouseToGrid();
		GridHover.Invoke(mouseGrid);
	}

	public void OnPointerDown(UnityEngine.EventSystems.BaseEventData eventData)
	{
		OnPress(true);
	}

	public void OnDrag(UnityEngine.EventSystems.BaseEventData eventData)
	{
		OnHover(true);
	}

	public void OnPointerUp(UnityEngine.EventSystems.BaseEventData eventData)
	{
		OnPress(false);
	}

	/// <summary>
	/// pressing is cleared before the guard below, so a release while input is blocked still stops drag
	/// events.
	/// </summary>
	private void OnPress(bool isDown)
	{
		if (!isDown)
			pressing = false;
		
		if (!GameObject.activeInHierarchy || !enabled || !inputStateNames.IsCurrent)
			return;

		pressing = isDown;

		if (Singleton<Layout>.Instance.ContainsMouse())
		{
			Grid mouseGrid = Singleton<Layout>.Instance.MouseToGrid();

			if (isDown)
			{
				// Seeding lastDrag with the pressed cell stops the next Update from reporting a
				// drag into the same cell that was just pressed.
				lastDrag = mouseGrid;
				if (GridPressed != null)
					GridPressed.Invoke(mouseGrid);
			}
			else
			{
				lastDrag = new Grid(-1, -1);
				if (GridReleased != null)
					GridReleased.Invoke(mouseGrid);
			}
		}
		else
		{
			if (isDown)
			{
				if (BackgroundPressed != null)
					BackgroundPressed.Invoke();
			}
			else
			{
				if (BackgroundReleased != null)
					BackgroundReleased.Invoke();
			}
		}
	}
}
