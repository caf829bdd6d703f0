// Stand-in for UnityEngine.AudioClip (Unity engine): a silent placeholder.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
    }
}
