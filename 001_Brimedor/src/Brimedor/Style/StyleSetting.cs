/*
 * Bundles font, shadow and outline settings in one ScriptableObject and applies them to a UI Text
 * and its Shadow and Outline effects; it carries the same data as TextStyleSetting but as a single
 * class rather than through GraphicStyleSetting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    [Serializable]
    public class StyleSetting : ScriptableObject
    {
        #region FIELDS

        [SerializeField] private FontSetting fontSetting;
        [SerializeField] private ShadowSetting shadowSetting;
        [SerializeField] private ShadowSetting outlineSetting;

        #endregion

        #region PROPERTIES

        public FontSetting FontSetting
        {
            get { return this.fontSetting; }
            set { this.fontSetting = value; }
        }

        public ShadowSetting ShadowSetting
        {
            get { return this.shadowSetting; }
            set { this.shadowSetting = value; }
        }

        public ShadowSetting OutlineSetting
        {
            get { return this.outlineSetting; }
            set { this.outlineSetting = value; }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Apply FontSetting settings to the specified Text.
        /// </summary>
        public void StyleText(Text text)
        {
            // All four font values are written unconditionally, so a setting with no Font assigned
            // sets the Text's font to null and a Size of zero is written as zero.
            text.font = this.FontSetting.Font;
            text.fontSize = this.FontSetting.Size;
            text.fontStyle = this.FontSetting.Style;
            text.color = this.FontSetting.Color;
        }

        /// <summary>
        /// Apply Shadow settings to the specified Shadow.
        /// </summary>
        public void StyleShadow(Shadow shadow)
        {
            // Unity's bool conversion is false for null or destroyed components, so a missing
            // effect is skipped; the Enabled flag is not checked here, so an existing effect is
            // styled even when disabled.
            if (shadow == false) { return; }

            shadow.effectColor = this.ShadowSetting.Color;
            shadow.effectDistance = this.ShadowSetting.Distance;
        }

        /// <summary>
        /// Apply Outline settings to the specified Outline.
        /// </summary>
        public void StyleOutline(Outline outline)
        {
            if (outline == false) { return; }

            outline.effectColor = OutlineSetting.Color;
            outline.effectDistance = OutlineSetting.Distance;
        }

        #endregion
    }
}
