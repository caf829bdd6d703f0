using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Puts the battle grid into its sell state, where the next troll tapped is sold; a second
    /// click goes back to the normal state.
    /// </summary>
    public class SellButton : BehaviourExt
    {
        [SerializeField]
        private ButtonContent button;

        [SerializeField]
        private FSMDesc gridFSM;

        [SerializeField]
        private StateDesc sellTroll;

        [SerializeField]
        private StateDesc normal;

        public TutorialElement TutorialElement
        {
            get { return button.TutorialElement; }
        }

        public void Start()
        {
            button.SetListener(OnClick);
        }

        public void SetActive(bool active)
        {
            GameObject.SetActive(active);
        }

        private void OnClick()
        {
            FSMService.Go(gridFSM, gridFSM.CurrentState == sellTroll ? normal : sellTroll);
        }
    }
}
