/*
 * Holds the serialized Selectable and tutorial element that button and toggle wrappers share, and
 * declares their listener methods.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor {
	public abstract class AbstractSelectable<TSelectable,TAction> : BehaviourExt where TSelectable : Selectable {
		/// <summary>
		/// FormerlySerializedAs keeps values that were saved under the old field name "button".
		/// </summary>
		[SerializeField]
		[FormerlySerializedAs("button")]
		private TSelectable selectable;

		[SerializeField]
		private TutorialButtonElement tutorialButtonElement;

		public TSelectable Selectable {
			get { return selectable; }
			set { selectable = value; }
		}

		public TutorialButtonElement TutorialElement {
			get { return tutorialButtonElement; }
			set { tutorialButtonElement = value; }
		}

		public abstract void AddListener(TAction action);
		public abstract void SetListener(TAction action);

		/// <summary>
		/// Unlike the listener methods in the subclasses, this property does not check for null, so
		/// Selectable must be assigned before it is used.
		/// </summary>
		public bool Interactable {
			get { return Selectable.interactable; }
			set { 
				var s = Selectable;
				s.interactable = value; 
			}
		}
	}
}
