// Stand-in for UnityEngine.Font (Unity engine): a placeholder.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        internal Font() { }
    }
}
