// Stand-in for UnityEngine.GUIUtility (Unity engine): the system clipboard is kept in memory.
namespace UnityEngine
{
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }
}
