using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Returns null when no slot sprite matches the name.
    /// </summary>
    public static class SlotIcon
    {
        public static Sprite Get(IIconName icon)
        {
            return Get(icon.IconName);
        }

        public static Sprite Get(string key)
        {
            var namedSprite = SlotSpriteRegistry.FindByName(key);
            return namedSprite != null ? namedSprite.Sprite : null;
        }
    }
}
