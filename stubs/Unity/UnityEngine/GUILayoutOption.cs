// Stand-in for UnityEngine.GUILayoutOption (Unity engine): a size option of an IMGUI layout call.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly float height;

        internal GUILayoutOption(float height)
        {
            this.height = height;
        }
    }
}
