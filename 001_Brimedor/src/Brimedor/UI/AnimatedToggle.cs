/*
 * A UI Toggle that mirrors its isOn value into an Animator bool named IsOn. The bool is refreshed
 * on Start, on enable, on every selection-state transition and after a click.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Brimedor.UI
{
    [AddComponentMenu("UI/Animated Toggle", 31)]
    [RequireComponent(typeof(RectTransform))]
    public class AnimatedToggle : UnityEngine.UI.Toggle
    {
        protected override void Start()
        {
            base.Start();
            ToggleAnimation();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            ToggleAnimation();
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            ToggleAnimation();
        }

        private void ToggleAnimation()
        {
            // Setting the parameter needs an active animator that has a controller; otherwise the
            // call is skipped and the next refresh catches up.
            if (animator == null ||
                !animator.isActiveAndEnabled ||
                animator.runtimeAnimatorController == null)
                return;

            animator.SetBool("IsOn", isOn);
        }

        public void SetDirty()
        {
            ToggleAnimation();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            SetDirty();
        }

        [UsedImplicitly]
        public void Toggle(BaseEventData data)
        {
            // Can be used as an event-trigger callback: the bool is flipped directly and the data
            // argument is ignored.
            isOn = !isOn;
        }
    }
}
