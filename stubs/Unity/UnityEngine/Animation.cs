// Stand-in for UnityEngine.Animation (Unity engine): the legacy animation player, one state per clip.
// Play and CrossFade start a state and stop the others on its layer; the playing states catch up
// with Time.time whenever they are used.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];

        private List<AnimationState> m_States;
        private float m_Clock;

        private List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    m_Clock = Time.time;
                    foreach (var clip in m_Animations)
                    {
                        if (clip != null) m_States.Add(new AnimationState(this, clip));
                    }
                }
                return m_States;
            }
        }

        public AnimationState this[string name]
        {
            get { return States.Find(s => s.name == name); }
        }

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) return false;
            foreach (var other in States)
            {
                if (other != state && other.layer == state.layer)
                {
                    other.enabled = false;
                    other.time = 0f;
                }
            }
            state.enabled = true;
            state.weight = 1f;
            return true;
        }

        // Nothing is drawn, so the fade ends at once.
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public IEnumerator GetEnumerator()
        {
            return States.GetEnumerator();
        }

        // Moves the enabled states on by the time passed; a clip played once stops at its end.
        internal void Advance()
        {
            float dt = Time.time - m_Clock;
            m_Clock = Time.time;
            if (dt <= 0f || !isActiveAndEnabled) return;
            foreach (var state in States)
            {
                if (!state.m_Enabled) continue;
                state.m_Time += dt * state.speed;
                if ((state.wrapMode == WrapMode.Once || state.wrapMode == WrapMode.Default) && state.m_Time >= state.length)
                {
                    state.m_Enabled = false;
                    state.m_Time = 0f;
                }
            }
        }
    }
}
