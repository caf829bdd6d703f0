/*
 * Extends the shared shadow and outline style with image settings, and applies the sprite and
 * colour to a UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    public class ImageStyleSetting : GraphicStyleSetting
    {
        #region FIELDS

        [SerializeField] private ImageSetting imageSetting;

        #endregion

        #region PROPERTIES

        public ImageSetting ImageSetting
        {
            get { return this.imageSetting; }
            set { this.imageSetting = value; }
        }

        #endregion

        #region PUBLIC METHODS

        public void StyleImage(Image image)
        {
            // A setting with no sprite leaves the Image's current sprite in place, while the
            // colour is always overwritten.
            if (this.ImageSetting.Sprite != null)
            {
                image.sprite = this.ImageSetting.Sprite;
            }

            image.color = this.ImageSetting.Color;
        }

        #endregion
    }
}
