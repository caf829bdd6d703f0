/*
 * Holds the scene references of a pooled village-entity prefab and gives VillageEntity its anchor
 * points, button and building visuals. Several getters substitute a fallback: GizmoSize prefers
 * the Building's current rect, while StatusIconPoint, GroundPoint and ArrowPoint fall back to this
 * object's Transform. UpgradeCompletePoint re-parents itself onto whatever rect GizmoSize
 * currently returns. Building updates are forwarded only when a Building is assigned.
 */
using Brimedor.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village
{
	public class VillageEntitySettings : BehaviourExt
	{
		/// <summary>
		/// All of these fields are set in the inspector. Missing optional points are covered by the
		/// fallbacks in the getters below.
		/// </summary>
		[SerializeField]
		private GameObject content;
		[SerializeField]
		private Transform flippedTransform;

		[SerializeField]
		private Button button;

		[SerializeField]
		private RectTransform gizmoSize;

		[SerializeField]
		private Building building;

		[SerializeField]
		private Transform harvestNumberPoint;

		[SerializeField]
		private RectTransform upgradeCompletePoint;

		[SerializeField]
		private Transform statusIconPoint;

		[SerializeField]
		private Transform groundPoint;

		[SerializeField]
		private TutorialElement tutorialElement;

		[SerializeField]
		private Animator animator;


		public GameObject Content
		{
			get { return this.content; }
			set { this.content = value; }
		}

		public Transform FlippedTransform
		{
			get { return this.flippedTransform; }
			set { this.flippedTransform = value; }
		}

		public Button Button
		{
			get { return this.button; }
			set { this.button = value; }
		}

		public RectTransform GizmoSize
		{
			get
			{
				// if we have a building settings, then it has priority.
				if (this.Building != null && this.Building.CurrentGizmoSize != null)
					return this.Building.CurrentGizmoSize;
				return this.gizmoSize;
			}
			set { this.gizmoSize = value; }
		}

		public Building Building
		{
			get { return this.building; }
			set { this.building = value; }
		}

		public Transform HarvestNumberPoint
		{
			get { return this.harvestNumberPoint; }
			set { this.harvestNumberPoint = value; }
		}

		public RectTransform UpgradeCompletePoint
		{
			get
			{
				// We allow to set the anchor relative to their parent, or relative to the current gizmo size; then compute the right value.
				var local = this.upgradeCompletePoint;
				var gizmoRect = this.GizmoSize;

				// This early return means the re-parenting below happens only when GizmoSize has
				// changed since the last read, for example after the Building swaps its current
				// gizmo rect.
				if (local.parent == gizmoRect)
					return local;

				// Passing false keeps the local values. Zeroing anchoredPosition then puts the
				// point exactly at its anchors inside the gizmo rect, and any earlier offset is
				// dropped.
				local.SetParent(gizmoRect, false);
				local.anchoredPosition = Vector3.zero;

				return local;
			}
			set { this.upgradeCompletePoint = value; }
		}

		public Transform StatusIconPoint
		{
			// Falls back to this object's Transform, which means Flipped also scales this object
			// when no icon point is assigned.
			get { return this.statusIconPoint == null ? this.Transform : this.statusIconPoint; }
			set { this.statusIconPoint = value; }
		}

		public Transform GroundPoint
		{
			get { return this.groundPoint == null ? this.Transform : this.groundPoint; }
			set { this.groundPoint = value; }
		}

		public TutorialElement TutorialElement
		{
			get { return this.tutorialElement; }
			set { this.tutorialElement = value; }
		}

		/// <summary>
		/// Tutorial arrows point at the tutorial element's own anchor when one is assigned, and at
		/// this object otherwise.
		/// </summary>
		public Transform ArrowPoint
		{
			get
			{
				if (TutorialElement == null) return this.Transform;
				return this.TutorialElement.ArrowPoint;
			}
		}

		/// <summary>
		/// Write-only. Only the sign of the x scale changes, so setting the same value again
		/// changes nothing.
		/// </summary>
		public bool Flipped
		{
			set
			{
				// We only flip through localScale, because we dont want physics to be flipped.
				if (this.FlippedTransform != null)
				{
					var scale = this.FlippedTransform.localScale;
					// For example, a scale.x of 1.5 becomes -1.5 for true and 1.5 for false. The y
					// and z values are kept as they are.
					var newScale = new Vector3((value ? -1 : 1) * Mathf.Abs(scale.x), scale.y, scale.z);
					this.FlippedTransform.localScale = newScale;
					// The status icon point receives the same scale, so it is mirrored together
					// with the visuals.
					this.StatusIconPoint.localScale = newScale;
				}
			}
		}

		/// <summary>
		/// A missing Building is logged here, while UpdateBuilding below just returns in the same
		/// situation.
		/// </summary>
		public void UpdateResourceStorage(float percentage)
		{
			if (this.Building == null)
			{
				Log.ErrorNullRef("Village", "Building for " + this, this);
				return;
			}
			this.Building.UpdateResourceStorage(percentage);
		}

		/// <summary>
		/// Only the content child is toggled; this settings object itself stays active.
		/// </summary>
		public void SetActive(bool isBuildingShowing)
		{
			this.content.SetActive(isBuildingShowing);
		}

		public void UpdateBuilding(int level)
		{
			if (this.Building == null)
				return;
			this.Building.UpdateBuilding(level);
		}

		/// <summary>
		/// Fires the animator's "Select" trigger only if an animator is assigned.
		/// </summary>
		public void Select()
		{
			if (this.animator != null)
			{
				this.animator.SetTrigger("Select");
			}
		}

		public void SetDecolor(float decolorAmount)
		{
		}
	}
}
