// Stand-in for UnityEngine.LayerMask (Unity engine): Unity's built-in layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(s_Names, layerName); }
    }
}
