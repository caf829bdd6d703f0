// Stand-in for UnityEngine.RuntimeInitializeLoadType (Unity engine).
namespace UnityEngine
{
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1
    }
}
