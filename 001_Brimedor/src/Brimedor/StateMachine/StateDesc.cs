using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// A state of a state machine asset; the flags listed here are set while it is the current
    /// state.
    /// </summary>
    public class StateDesc : ScriptableObject
    {
        [SerializeField]
        private List<FlagDesc> flags = new List<FlagDesc>();

        public string Name
        {
            get { return name; }
        }

        public List<FlagDesc> Flags
        {
            get { return flags; }
        }
    }
}
