// Stand-in for UnityEngine.AnimationClip (Unity engine): a placeholder with a length in seconds.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }
}
