// Stand-in for UnityEngine.MeshRenderer (Unity engine): a Renderer that draws its MeshFilter's mesh (nothing here).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
