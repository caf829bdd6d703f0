// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a Renderer with a sprite and a tint colour.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
