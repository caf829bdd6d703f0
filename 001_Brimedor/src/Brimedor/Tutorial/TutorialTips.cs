/*
 * Opens and closes a tip box through an animator flag. Hide clears the flag and deactivates the
 * text half a second later in a coroutine, and Show cancels any pending close.
 */
using System.Collections;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialTips : Singleton<TutorialTips> {
		[SerializeField]
		private TextContent textContent;
		[SerializeField]
		private Animator animator;
		private Coroutine closing;

		/// <summary>
		/// Stays true during the half-second close animation.
		/// </summary>
		public bool IsOpen { get { return textContent.IsActive; } }

		public void Show(string text) {
			if (closing != null) {
				StopCoroutine(closing);
				closing = null;
			}
			textContent.Key = text;
			textContent.SetActive(true);
			animator.SetBool("IsOpen", true);
		}

		public void Hide() {
			if (!textContent.IsActive)
				return;
			// Calling this again while closing restarts the close; calling Show in the meantime
			// stops the pending close.
			if (closing != null)
				StopCoroutine(closing);
			closing = StartCoroutine(Close());
		}

		private IEnumerator Close() {
			animator.SetBool("IsOpen", false);
			yield return new WaitForSeconds(0.5f);
			textContent.SetActive(false);
			closing = null;
		}
	}
}
