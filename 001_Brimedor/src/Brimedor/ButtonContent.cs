/*
 * Wraps a Unity Button together with an optional tutorial element. SetListener replaces the click
 * handlers and AddListener appends one, and both do nothing when no button is assigned. The
 * ShowTutorial overload that takes a tutorial action unpacks that action into flags and hands off
 * to the tutorial controller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brimedor
{
    [System.Serializable]
    public class ButtonContent : ContentPanel
    {
        [SerializeField]
        private Button button;

        [SerializeField]
        private TutorialElement tutorialElement;

        public Button Button
        {
            get => button;
            set => button = value;
        }

        public bool Interactable
        {
            get => Button.interactable;
            set => Button.interactable = value;
        }

        public TutorialElement TutorialElement
        {
            get => tutorialElement;
            set => tutorialElement = value;
        }

        /// <summary>
        /// Removes every earlier click handler, so only the given call stays attached.
        /// </summary>
        public void SetListener(UnityAction call)
        {
            if (Button == null)
            {
                return;
            }

            Button.onClick.RemoveAllListeners();
            Button.onClick.AddListener(call);
        }
        
        public void AddListener(UnityAction call)
        {
            if (Button == null)
            {
                return;
            }

            Button.onClick.AddListener(call);
        }

        public Coroutine ShowTutorial(Camera pointCamera, TrollsModel.TutorialRules.TutorialActionRule action, string textKey)
        {
            return ShowTutorial(pointCamera, action.Force, action.Arrow, action.Focus, action.Tap, textKey);
        }

        /// <summary>
        /// With no TutorialElement assigned, this logs an error and returns null instead of a
        /// coroutine.
        /// </summary>
        private Coroutine ShowTutorial(Camera pointCamera, bool force, bool arrow, bool focus, bool tap, string textKey)
        {
            if (TutorialElement == null)
            {
                Log.ErrorNullRef("Tutorial", "SpeedupButton.TutorialElement");
                return null;
            }
            
            return Tutorial.TutorialController.ShowTutorial(TutorialElement, pointCamera, force, arrow, focus, tap, textKey);
        }
    }
    
    /// <summary>
    /// Because it implements IDragHandler, Unity's event system delivers drags that start on this
    /// button here rather than passing them up to a parent drag handler. The empty body discards
    /// them.
    /// </summary>
    public class ButtonExt : Button, IDragHandler
    {
        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            
        }
    }
}
