// Stand-in for UnityEngine.AnimationBlendMode (Unity engine).
namespace UnityEngine
{
    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1,
    }
}
