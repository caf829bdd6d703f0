using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// Closes the screen of its machine: back in the stack when that screen is on top of it,
    /// otherwise straight to the machine's default state.
    /// </summary>
    public class CloseButton : AbstractButton
    {
        [SerializeField]
        private GameObject content;

        public FSMDesc FSM { get; set; }

        protected override void OnClick()
        {
            if (FSM == null)
            {
                Log.ErrorNullRef("FSM.UI", "CloseButton.FSM", this);
                return;
            }
            var top = FSMStack.Peek();
            if (top != null && top.FSMState.FSM == FSM)
            {
                FSMService.GoBackInStack();
            }
            else
            {
                FSMService.Go(FSM, FSM.DefaultState);
            }
        }

        public void UpdateLayer(int layer)
        {
            content.layer = layer;
        }

        public void SetActive(bool b)
        {
            content.SetActive(b);
        }
    }
}
