using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// Changes the states of the state machine assets and tells the listeners: state listeners per
    /// machine (or for every machine) and flag listeners when a change sets or clears a flag.
    /// Listeners whose object has been destroyed are dropped.
    /// </summary>
    public static class FSMService
    {
        private const string k_Folder = "StateMachine/";

        private static readonly List<FSMDesc> fsms = new List<FSMDesc>();
        private static readonly List<KeyValuePair<FSMDesc, Action<FSMDesc, StateDesc>>> stateListeners = new List<KeyValuePair<FSMDesc, Action<FSMDesc, StateDesc>>>();
        private static readonly List<Action<FlagDesc, bool>> flagListeners = new List<Action<FlagDesc, bool>>();

        public static void Register(FSMDesc fsm)
        {
            fsms.RemoveAll(f => f == null || f.Name == fsm.Name);
            fsms.Add(fsm);
        }

        /// <summary>
        /// A loaded machine of that name, else the asset of that name under Resources/StateMachine.
        /// </summary>
        public static FSMDesc Find(string fsmName)
        {
            return fsms.Find(f => f != null && f.Name == fsmName) ?? Resources.Load<FSMDesc>(k_Folder + fsmName);
        }

        public static void AddStateChangedListener(Action<FSMDesc, StateDesc> listener, FSMDesc fsm = null)
        {
            stateListeners.Add(new KeyValuePair<FSMDesc, Action<FSMDesc, StateDesc>>(fsm, listener));
        }

        public static void AddFlagChangedListener(Action<FlagDesc, bool> listener)
        {
            flagListeners.Add(listener);
        }

        public static void Go(FSMState state)
        {
            Go(state.FSM, state.State);
        }

        public static void Go(string fsmName, string stateName)
        {
            var fsm = Find(fsmName);
            if (fsm == null)
            {
                Log.ErrorNullRef("FSM", "FSM " + fsmName);
                return;
            }
            Go(fsm, stateName);
        }

        public static void Go(FSMDesc fsm, string stateName)
        {
            var state = fsm.FindState(stateName);
            if (state == null)
            {
                Log.ErrorNullRef("FSM", "State " + stateName + " of " + fsm.Name, fsm);
                return;
            }
            Go(fsm, state);
        }

        /// <summary>
        /// Going to the current state changes nothing. source names what asked for the change (not
        /// used here).
        /// </summary>
        public static void Go(FSMDesc fsm, StateDesc state, string source = null)
        {
            if (fsm.CurrentState == state)
            {
                return;
            }
            var from = fsm.CurrentState;
            fsm.PreviousState = from;
            fsm.CurrentState = state;

            foreach (var listener in stateListeners.ToArray())
            {
                if (listener.Key != null && listener.Key != fsm)
                {
                    continue;
                }
                if (IsDestroyed(listener.Value))
                {
                    stateListeners.Remove(listener);
                    continue;
                }
                listener.Value(fsm, state);
            }

            NotifyFlags(from, false, state);
            NotifyFlags(state, true, from);
        }

        /// <summary>
        /// Pops the top screen, puts its machine back in the state it left (its default state when
        /// there is none) unless the screen below is on the same machine, and goes to the state of
        /// the screen below.
        /// </summary>
        public static void GoBackInStack()
        {
            var top = FSMStack.Pop();
            if (top == null)
            {
                return;
            }
            var below = FSMStack.Peek();
            var fsm = top.FSMState.FSM;
            if (top.FSMState.IsCurrentState && (below == null || below.FSMState.FSM != fsm))
            {
                Leave(fsm);
            }
            if (below != null)
            {
                Go(below.FSMState);
            }
        }

        /// <summary>
        /// Empties the stack, top first; each screen on it that is still shown leaves its state as
        /// in GoBackInStack.
        /// </summary>
        public static void ClearStack()
        {
            while (FSMStack.Count > 0)
            {
                var top = FSMStack.Pop();
                if (top.FSMState.IsCurrentState)
                {
                    Leave(top.FSMState.FSM);
                }
            }
        }

        private static void Leave(FSMDesc fsm)
        {
            Go(fsm, fsm.PreviousState ?? fsm.DefaultState);
        }

        private static void NotifyFlags(StateDesc state, bool enabled, StateDesc other)
        {
            if (state == null)
            {
                return;
            }
            foreach (var flag in state.Flags)
            {
                if (other != null && other.Flags.Contains(flag))
                {
                    continue;
                }
                foreach (var listener in flagListeners.ToArray())
                {
                    if (IsDestroyed(listener))
                    {
                        flagListeners.Remove(listener);
                        continue;
                    }
                    listener(flag, enabled);
                }
            }
        }

        private static bool IsDestroyed(Delegate listener)
        {
            var target = listener.Target as UnityEngine.Object;
            return !ReferenceEquals(target, null) && target == null;
        }
    }
}
