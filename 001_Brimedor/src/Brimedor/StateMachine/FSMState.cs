/*
 * Pairs a serialized state machine descriptor with one of its states, so a UI component can
 * request that transition through FSMService and check whether the machine is already in that
 * state.
 */
using System;
using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// Adapter around a fsm with a state.
    /// </summary>
    [Serializable]
    public class FSMState
    {
        [SerializeField]
        private FSMDesc fsm;

        [SerializeField]
        private StateDesc state;

        [NonSerialized]
        private bool isCurrentState;

        public FSMDesc FSM
        {
            get
            {
                return fsm;
            }
            set
            {
                fsm = value;
            }
        }

        public StateDesc State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        public bool IsCurrentState
        {
            get
            {
                // False when no machine is set; otherwise compares the machine's current state
                // with the stored state.
                return FSM != null && FSM.CurrentState == State;
            }
        }

        /// <summary>
        /// Passes the clicked component's name to FSMService.Go along with the stored machine and
        /// target state.
        /// </summary>
        public void OnClick(Component compo)
        {
            Go(compo);
        }

        private void Go(Component compo)
        {
            FSMService.Go(this.FSM, this.State, compo.name);
        }

        public bool Is(FSMDesc fsmDescriptor, StateDesc stateDesc)
        {
            return FSM == fsmDescriptor && State == stateDesc;
        }

        public override string ToString()
        {
            // Unset parts print as (null), so a machine with no state gives its name followed by
            // ->(null).
            return (FSM != null ? FSM.Name : "(null)") + "->" + (State != null ? State.Name : "(null)");
        }
    }
}
