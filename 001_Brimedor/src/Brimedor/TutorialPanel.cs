using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// Limits where a lesson lets the player act on the battle grid: everywhere, one marked cell,
	/// or nowhere.
	/// </summary>
	public class TutorialPanel : Singleton<TutorialPanel>
	{
		[SerializeField]
		private GameObject gridMarker;

		private bool blocked;
		private Grid allowedGrid = Grid.None;

		public bool InteractionAllowed()
		{
			return !blocked;
		}

		public bool InInteractionArea(Grid grid)
		{
			return !blocked && (allowedGrid.Equals(Grid.None) || allowedGrid.Equals(grid));
		}

		/// <summary>
		/// Only the given cell can be acted on; the marker is shown on it.
		/// </summary>
		public void ShowGridMarker(Grid grid)
		{
			blocked = false;
			allowedGrid = grid;
			if (gridMarker != null)
			{
				gridMarker.transform.SetXY(Stage.Instance.Field.ToWorld(grid));
				gridMarker.SetActive(true);
			}
		}

		public void BlockInteractionArea()
		{
			blocked = true;
			allowedGrid = Grid.None;
			HideMarker();
		}

		public void HideInteractionArea()
		{
			blocked = false;
			allowedGrid = Grid.None;
			HideMarker();
		}

		public void Clear()
		{
			HideInteractionArea();
		}

		private void HideMarker()
		{
			if (gridMarker != null)
			{
				gridMarker.SetActive(false);
			}
		}
	}
}
