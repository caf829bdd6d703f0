using System.Collections;
using UnityEngine;

namespace Brimedor.Tutorial {
	/// <summary>
	/// IsOpen goes false only after the close coroutine finishes, so it reads true during the 0.5
	/// second close animation.
	/// </summary>
	public class TutorialTips : Singleton<TutorialTips> {
		[SerializeField]
		private TextContent textContent;
		[SerializeField]
		private Animator animator;

		public bool IsOpen { get { return textContent.IsActive; } }

		public void Show(string text) {
			textContent.Key = text;
			textContent.SetActive(true);
			animator.SetBool("IsOpen", true);
		}

		public void Hide() {
			if (!textContent.IsActive)
				return;
			// Calling this again while closing starts a second coroutine; calling Show in the
			// meantime gets undone when the coroutine deactivates the text.
			StartCoroutine(Close());
		}

		private IEnumerator Close() {
			animator.SetBool("IsOpen", false);
			yield return new WaitForSeconds(0.5f);
			textContent.SetActive(false);
		}
	}
}
