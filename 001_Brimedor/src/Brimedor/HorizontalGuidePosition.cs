/*
 * Holds one side of the guide: a character panel with top and bottom text boxes and an optional
 * Animator or legacy Animation. SetActive picks which text box shows, and the animation calls do
 * nothing while the side is inactive.
 */
using UnityEngine;

namespace Brimedor {
	[System.Serializable]
	public class HorizontalGuidePosition {

		[SerializeField]
		private TextContent bottom;
		[SerializeField]
		private TextContent top;
		[SerializeField]
		private ContentPanel unit;


		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Animation animation;

		[SerializeField]
		private UnitSettings settings;

		public bool IsActive { get; set; }

		/// <summary>
		/// Returns the top box's tap point when the top box is active, otherwise the bottom box's.
		/// </summary>
		public Transform TapPoint{
			get {
				return top.IsActive ? top.TapPoint : bottom.TapPoint;
			}
		}

		public void Reset(Transform transform) {
		}

		public void Talk() {
			if (IsActive) {
				if (animator != null) {
					animator.SetTrigger("Talk");
				}
				if (animation != null) {
					var animState = animation ["Talking"];
					// Talking plays on layer 2 and Blinking on layer 3, both additive, so they
					// blend over other playing animations.
					animState.layer = 2;
					animState.blendMode = AnimationBlendMode.Additive;
					animation.Play ("Talking");
				}
			}
		}

		public void Blinking() {
			if (IsActive) {
				if (animator != null) {
					animator.SetTrigger("Blinking");
				}
				if (animation != null) {
					var animState = animation["Blinking"];
					animState.layer = 3;
					animState.blendMode = AnimationBlendMode.Additive;
					animation.Play ("Blinking");
				}
			}
		}

		public void SetActive(bool active, bool isTop) {
			IsActive = active;
			unit.SetActive (active);
			top.SetActive (active && isTop);
			bottom.SetActive (active && !isTop);
		}

		public void UpdateSortOrder(int sortingLayerID, int sort) {
			settings.UpdateSortOrder (sortingLayerID, sort);
		}

		public void UpdateText(string textKey) {
			bottom.Key = textKey;
			top.Key = textKey;
		}

		public void Idle() {
		}
	}
}
