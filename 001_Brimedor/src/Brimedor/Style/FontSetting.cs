using System;
using UnityEngine;

namespace Brimedor.Style
{
   
    /// <summary>
    /// Plain serializable holder for a text style. Its values only take effect when a style setting
    /// copies them onto a Text component, so changing a field here alters nothing on screen until
    /// the next restyle.
    /// </summary>
    [Serializable]
    public class FontSetting
    {
        #region FIELDS

        [SerializeField] private Font font;
        [SerializeField] private int size;
        [SerializeField] private FontStyle style;

        /// <summary>
        /// Defaults to opaque white so a newly created setting leaves text visible.
        /// </summary>
        [SerializeField] private Color color = new Color(1f, 1f, 1f, 1f);
        
        #endregion
        
        #region PROPERTIES

        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
        
        /// <summary>
        /// The size that will be used for this text object.
        /// </summary>
        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        
        /// <summary>
        /// The style that will be used for this text object.
        /// </summary>
        public FontStyle Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
        
        /// <summary>
        /// The color for this font.
        /// </summary>
        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
        
        #endregion
    }
}
