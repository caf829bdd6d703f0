// Stand-in for UnityEngine.UI.Selectable (Unity engine): base of the interactable UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled,
        }

        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (isActiveAndEnabled) DoStateTransition(CurrentState, false);
            }
        }

        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }

        private SelectionState CurrentState
        {
            get { return IsInteractable() ? SelectionState.Normal : SelectionState.Disabled; }
        }

        public virtual bool IsInteractable()
        {
            // CanvasGroups are ignored here; in Unity a parent group with interactable off also
            // makes this false.
            return m_Interactable;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            DoStateTransition(CurrentState, true);
        }

        // The transition by animation: the animator gets the trigger named as the state.
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            // Unlike Unity, colour tint and sprite swap never happen.
            var stateAnimator = animator;
            if (stateAnimator != null && stateAnimator.isActiveAndEnabled && stateAnimator.runtimeAnimatorController != null)
            {
                stateAnimator.SetTrigger(state.ToString());
            }
        }
    }
}
