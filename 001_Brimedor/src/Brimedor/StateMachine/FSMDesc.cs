using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// A state machine asset: its states and the default state it starts in (the "off" state of a
    /// screen). The current state lives on the loaded asset and is changed through FSMService.
    /// </summary>
    public class FSMDesc : ScriptableObject
    {
        [SerializeField]
        private StateDesc defaultState;

        [SerializeField]
        private List<StateDesc> states = new List<StateDesc>();

        public string Name
        {
            get { return name; }
        }

        public StateDesc DefaultState
        {
            get { return defaultState; }
        }

        public List<StateDesc> States
        {
            get { return states; }
        }

        public StateDesc CurrentState { get; internal set; }

        public StateDesc PreviousState { get; internal set; }

        public string CurrentStateName
        {
            get { return CurrentState != null ? CurrentState.Name : null; }
        }

        public bool IsInDefaultState
        {
            get { return CurrentState == defaultState; }
        }

        public bool HasFlag(FlagDesc flag)
        {
            return CurrentState != null && CurrentState.Flags.Contains(flag);
        }

        public StateDesc FindState(string stateName)
        {
            return states.Find(s => s != null && s.Name == stateName);
        }

        [UsedImplicitly]
        public void OnEnable()
        {
            CurrentState = defaultState;
            FSMService.Register(this);
        }
    }
}
