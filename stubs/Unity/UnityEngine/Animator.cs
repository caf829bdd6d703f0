// Stand-in for UnityEngine.Animator (Unity engine): keeps its parameters and a current state whose
// normalized time advances with Time.time; the controller's states are entered as its parameters
// change (see RuntimeAnimatorController).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;

        private readonly Dictionary<int, float> m_Parameters = new Dictionary<int, float>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private int m_State;
        private float m_StateLength = 1f;
        private float m_NormalizedTime;
        private float m_LastTime;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                m_State = 0;
                Transition();
            }
        }

        // FNV-1a, so a name always gives the same id.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return (int)hash;
            }
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(StringToHash(name));
            Transition();
        }

        public void SetBool(string name, bool value) { SetFloat(StringToHash(name), value ? 1f : 0f); }

        public void SetBool(int id, bool value) { SetFloat(id, value ? 1f : 0f); }

        public void SetInteger(string name, int value) { SetFloat(StringToHash(name), value); }

        private void SetFloat(int id, float value)
        {
            m_Parameters[id] = value;
            Transition();
        }

        public void Play(string stateName)
        {
            var state = m_Controller != null ? m_Controller.states.Find(s => s.name == stateName) : null;
            // An unknown name still becomes the current state, one second long; Unity instead
            // warns and keeps its state.
            Enter(StringToHash(stateName), state != null ? state.length : 1f);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored: there is one current state for the whole Animator.
            Advance();
            return new AnimatorStateInfo(m_State, m_StateLength, m_NormalizedTime);
        }

        private void Advance()
        {
            float now = Time.time;
            if (isActiveAndEnabled && m_StateLength > 0f) m_NormalizedTime += (now - m_LastTime) * m_Speed / m_StateLength;
            m_LastTime = now;
        }

        private void Enter(int state, float length)
        {
            m_State = state;
            m_StateLength = length;
            m_NormalizedTime = 0f;
            m_LastTime = Time.time;
        }

        // Enters the entry state first, then the first other state whose parameter holds its value.
        private void Transition()
        {
            // Runs on each parameter change and enters the new state at once, with no blend; Unity
            // weighs transitions during its update.
            if (m_Controller == null || m_Controller.states.Count == 0) return;
            if (m_State == 0) Enter(StringToHash(m_Controller.states[0].name), m_Controller.states[0].length);
            foreach (var state in m_Controller.states)
            {
                int name = StringToHash(state.name);
                if (string.IsNullOrEmpty(state.parameter) || name == m_State) continue;
                int id = StringToHash(state.parameter);
                bool trigger = m_Triggers.Contains(id);
                float value;
                if (!trigger) m_Parameters.TryGetValue(id, out value);
                else value = 1f;
                if (value != state.value) continue;
                if (trigger) m_Triggers.Remove(id);
                Enter(name, state.length);
                return;
            }
        }
    }
}
