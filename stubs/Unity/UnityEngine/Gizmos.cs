// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing; the player draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
