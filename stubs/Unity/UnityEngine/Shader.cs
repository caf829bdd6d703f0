// Stand-in for UnityEngine.Shader (Unity engine): a placeholder named after the shader asked for.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        internal Shader() { }
    }
}
