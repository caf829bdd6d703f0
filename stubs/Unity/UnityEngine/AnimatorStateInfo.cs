// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): an Animator layer's current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int m_Name;
        private readonly float m_Length;
        private readonly float m_NormalizedTime;

        internal AnimatorStateInfo(int nameHash, float length, float normalizedTime)
        {
            m_Name = nameHash;
            m_Length = length;
            m_NormalizedTime = normalizedTime;
        }

        public float length { get { return m_Length; } }

        public float normalizedTime { get { return m_NormalizedTime; } }

        public bool IsName(string name)
        {
            // Matches only the bare state name; Unity also accepts "Layer.State" paths.
            return Animator.StringToHash(name) == m_Name;
        }
    }
}
