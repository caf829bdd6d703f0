// Stand-in for UnityEngine.Sprite (Unity engine): a blank placeholder.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public Texture2D texture { get; internal set; }
        public Rect rect { get { return texture != null ? new Rect(0f, 0f, texture.width, texture.height) : Rect.zero; } }

        /// <summary>
        /// rect and pivot are ignored, unlike Unity's.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
        }
    }
}
