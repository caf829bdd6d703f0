using UnityEngine;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// A flag that states of a state machine can set.
    /// </summary>
    public class FlagDesc : ScriptableObject
    {
        public string Name
        {
            get { return name; }
        }
    }
}
