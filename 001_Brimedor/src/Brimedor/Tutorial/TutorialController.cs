using System.Collections;
using System.Collections.Generic;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial
{
	/// <summary>
	/// Points the tutorial visuals (arrow, focus, tap hand, text, hand drag, tips, prefab move) at
	/// elements; a hand drag waits until its element is shown. A visual whose object does not
	/// exist is skipped. A forced hint makes the registered buttons other than the pointed one
	/// non-interactable until the arrow is hidden.
	/// </summary>
	public static class TutorialController
	{
		public enum HandPosition
		{
			Start,
			End
		}

		private static readonly List<ButtonContent> elements = new List<ButtonContent>();
		private static readonly List<ButtonContent> blocked = new List<ButtonContent>();

		public static void AddTutorialElement(ButtonContent element)
		{
			if (!elements.Contains(element))
			{
				elements.Add(element);
			}
		}

		public static void RemoveElement(ButtonContent element)
		{
			elements.Remove(element);
		}

		public static Coroutine ShowTutorial(TutorialElement element, Camera pointCamera, TutorialActionRule action, string textKey)
		{
			return ShowTutorial(element, pointCamera, action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? textKey : null);
		}

		public static Coroutine ShowTutorial(TutorialElement element, Camera pointCamera, bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			return Singleton<TutorialPanel>.Instance.StartCoroutine(DoShowTutorial(element, pointCamera, force, arrow, focus, tap, textKey));
		}

		/// <summary>
		/// Shown at once, also at an element still hidden: a lesson points at a slot before it
		/// turns the slot on.
		/// </summary>
		private static IEnumerator DoShowTutorial(TutorialElement element, Camera pointCamera, bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			var point = element.ArrowPoint;
			if (force)
			{
				Block(element);
			}
			if (arrow && Singleton<TutorialArrow>.HasInstance())
			{
				Singleton<TutorialArrow>.Instance.Show(point, pointCamera);
			}
			if (focus && Singleton<TutorialFocus>.HasInstance())
			{
				Singleton<TutorialFocus>.Instance.Show(point, pointCamera);
			}
			if (tap && Singleton<TutorialHandTap>.HasInstance())
			{
				Singleton<TutorialHandTap>.Instance.Show(point, pointCamera);
			}
			if (!string.IsNullOrEmpty(textKey) && Singleton<TutorialText>.HasInstance())
			{
				Singleton<TutorialText>.Instance.Show(point, pointCamera, textKey);
			}
			yield break;
		}

		/// <summary>
		/// A hand dragging from the element to a world position.
		/// </summary>
		public static Coroutine ShowHandDrag(TutorialElement element, Vector2 end, Camera startCamera, Camera endCamera, bool force, bool focus)
		{
			return Singleton<TutorialPanel>.Instance.StartCoroutine(DoShowHandDrag(element, end, startCamera, endCamera, force, focus));
		}

		private static IEnumerator DoShowHandDrag(TutorialElement element, Vector2 end, Camera startCamera, Camera endCamera, bool force, bool focus)
		{
			yield return WaitUntilShown(element);
			if (force)
			{
				Block(element);
			}
			if (focus && Singleton<TutorialFocus>.HasInstance())
			{
				Singleton<TutorialFocus>.Instance.Show(element.ArrowPoint, startCamera);
			}
			if (Singleton<TutorialHandDrag>.HasInstance())
			{
				Singleton<TutorialHandDrag>.Instance.Show(element.ArrowPoint, end, startCamera, endCamera);
			}
		}

		public static Coroutine ShowPrefabMove(GameObject prefab, Vector2 start, Camera startCamera, Vector3 end, Camera endCamera)
		{
			return Singleton<TutorialPanel>.Instance.StartCoroutine(DoShowPrefabMove(prefab, start, startCamera, end, endCamera));
		}

		private static IEnumerator DoShowPrefabMove(GameObject prefab, Vector2 start, Camera startCamera, Vector3 end, Camera endCamera)
		{
			if (Singleton<TutorialPrefabMove>.HasInstance())
			{
				Singleton<TutorialPrefabMove>.Instance.Show(prefab, start, end, startCamera, endCamera);
			}
			yield break;
		}

		public static Coroutine ShowTips(string textKey)
		{
			return Singleton<TutorialPanel>.Instance.StartCoroutine(DoShowTips(textKey));
		}

		private static IEnumerator DoShowTips(string textKey)
		{
			if (Singleton<TutorialTips>.HasInstance())
			{
				Singleton<TutorialTips>.Instance.Show(textKey);
			}
			yield break;
		}

		public static void CloseTips()
		{
			if (Singleton<TutorialTips>.HasInstance())
			{
				Singleton<TutorialTips>.Instance.Hide();
			}
		}

		/// <summary>
		/// Hides the arrow and its text and gives the blocked buttons back.
		/// </summary>
		public static void HideArrow()
		{
			if (Singleton<TutorialArrow>.HasInstance())
			{
				Singleton<TutorialArrow>.Instance.Hide();
			}
			if (Singleton<TutorialText>.HasInstance())
			{
				Singleton<TutorialText>.Instance.Hide();
			}
			foreach (var button in blocked)
			{
				button.Interactable = true;
			}
			blocked.Clear();
		}

		public static void HideHandTap()
		{
			if (Singleton<TutorialHandTap>.HasInstance())
			{
				Singleton<TutorialHandTap>.Instance.Hide();
			}
		}

		public static void HideHandDrag()
		{
			if (Singleton<TutorialHandDrag>.HasInstance())
			{
				Singleton<TutorialHandDrag>.Instance.Hide();
			}
		}

		private static IEnumerator WaitUntilShown(TutorialElement element)
		{
			while (element != null && !element.gameObject.activeInHierarchy)
			{
				yield return null;
			}
		}

		private static void Block(TutorialElement element)
		{
			foreach (var button in elements)
			{
				if (button.TutorialElement != element && button.Button != null && button.Interactable)
				{
					button.Interactable = false;
					blocked.Add(button);
				}
			}
		}
	}
}
