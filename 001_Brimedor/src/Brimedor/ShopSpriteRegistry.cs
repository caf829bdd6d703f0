/*
 * Loads shop icons from Resources by name and pairs each with its name; the three resource
 * properties load anew on every read.
 */
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Shop icons by name, from Resources/Sprites/Shop.
    /// </summary>
    public static class ShopSpriteRegistry
    {
        public static NamedSprite ResourceGold { get { return FindByName("ResourceGold"); } }

        public static NamedSprite ResourceSupply { get { return FindByName("ResourceSupply"); } }

        public static NamedSprite ResourceWorkers { get { return FindByName("ResourceWorkers"); } }

        public static NamedSprite FindByName(string name)
        {
            var sprite = Resources.Load<Sprite>("Sprites/Shop/" + name);
            // Null when no sprite of that name exists in that folder.
            return sprite != null ? new NamedSprite(name, sprite) : null;
        }
    }
}
