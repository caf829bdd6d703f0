/*
 * Pairs a serialized state machine descriptor with a list of its states and answers whether a
 * given state, or the machine's current state, belongs to that set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// Adapter around a fsm with a list of states.
    /// </summary>
    [Serializable]
    public class FSMStates
    {
        [SerializeField]
        private FSMDesc fsm;

        [SerializeField]
        private List<StateDesc> states;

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

        public List<StateDesc> States
        {
            get
            {
                return states;
            }
            set
            {
                states = value;
            }
        }

        public bool Is(FSMDesc fsmDescriptor, StateDesc stateDesc)
        {
            // True only when the machine is the same one and the state is in the list; States must
            // be assigned before this is called.
            return fsm == fsmDescriptor && States.Contains(stateDesc);
        }

        public bool IsCurrent
        {
            get
            {
                // True when the machine's current state is one of the listed states; both FSM and
                // States must be assigned.
                return States.Contains(FSM.CurrentState);
            }
        }

        /// <summary>
        /// A comma follows every state name, so states A and B on machine M print as M-&gt;A,B,
        /// with a trailing comma.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(this.FSM.Name);
            sb.Append("->");
            foreach ( var state in States )
            {
                sb.Append(state.Name);
                sb.Append(",");
            }

            return sb.ToString();
        }
    }
}
