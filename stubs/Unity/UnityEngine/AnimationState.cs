// Stand-in for UnityEngine.AnimationState (Unity engine): the playback of one clip in an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        private readonly Animation m_Animation;
        private readonly AnimationClip m_Clip;
        private float m_Speed = 1f;
        internal bool m_Enabled;
        internal float m_Time;

        internal AnimationState(Animation animation, AnimationClip clip)
        {
            m_Animation = animation;
            m_Clip = clip;
            name = clip.name;
        }

        public AnimationClip clip { get { return m_Clip; } }

        /// <summary>
        /// Read-only here, while Unity lets a state be renamed.
        /// </summary>
        public string name { get; }

        public bool enabled
        {
            get { m_Animation.Advance(); return m_Enabled; }
            set { m_Animation.Advance(); m_Enabled = value; }
        }

        public float weight { get; set; }

        public float speed
        {
            get { return m_Speed; }
            set { m_Animation.Advance(); m_Speed = value; }
        }

        public float time
        {
            get { m_Animation.Advance(); return m_Time; }
            set { m_Animation.Advance(); m_Time = value; }
        }

        public float length { get { return m_Clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public WrapMode wrapMode { get; set; }

        public int layer { get; set; }

        public AnimationBlendMode blendMode { get; set; }

        /// <summary>
        /// Checks for null only; Unity's TrackedReference also gives false once the native state is
        /// gone.
        /// </summary>
        public static implicit operator bool(AnimationState state)
        {
            return state != null;
        }
    }
}
