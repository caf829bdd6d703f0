using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Marks a string field that names a texture.
    /// </summary>
    public class TextureNameFieldAttribute : PropertyAttribute
    {
    }
}
