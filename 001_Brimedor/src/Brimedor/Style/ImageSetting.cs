using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
   
    /// <summary>
    /// Serializable image style values. ImageType and PreserveAspect are stored, but StyleImage
    /// never copies them onto the Image, so only the sprite and colour reach it.
    /// </summary>
    [Serializable]
    public class ImageSetting
    {
        #region FIELDS

        [SerializeField] private Sprite sprite;
        [SerializeField] private Image.Type imageType;
        [SerializeField] private bool preserveAspect;

        /// <summary>
        /// Defaults to opaque white so the sprite's own colours show unchanged.
        /// </summary>
        [SerializeField] private Color color = new Color(1f, 1f, 1f, 1f);
        
        #endregion
        
        #region PROPERTIES

        public Sprite Sprite
        {
            get { return this.sprite; }
            set { this.sprite = value; }
        }
        
        /// <summary>
        /// The color for this image.
        /// </summary>
        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
        
        /// <summary>
        /// The image type that will be used for this image object.
        /// </summary>
        public Image.Type ImageType
        {
            get { return this.imageType; }
            set { this.imageType = value; }
        }
        
        /// <summary>
        /// Whether this image object preserves its aspect ratio.
        /// </summary>
        public bool PreserveAspect
        {
            get { return this.preserveAspect; }
            set { this.preserveAspect = value; }
        }

        #endregion
    }
}
