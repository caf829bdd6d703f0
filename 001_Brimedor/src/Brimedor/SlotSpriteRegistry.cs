using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Army slot icons by name, from Resources/Sprites/Slots.
    /// </summary>
    public static class SlotSpriteRegistry
    {
        public static NamedSprite FindByName(string name)
        {
            var sprite = Resources.Load<Sprite>("Sprites/Slots/" + name);
            return sprite != null ? new NamedSprite(name, sprite) : null;
        }
    }
}
