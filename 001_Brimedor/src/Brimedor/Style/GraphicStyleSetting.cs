/*
 * Holds shadow and outline settings as a ScriptableObject asset and copies their colour and offset
 * onto UI Shadow and Outline effects; ImageStyleSetting and TextStyleSetting extend it, and the
 * styled components call these methods whenever a style change fires.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    public class GraphicStyleSetting : ScriptableObject
    {
        #region FIELDS

        [SerializeField] private ShadowSetting shadowSetting;
        [SerializeField] private ShadowSetting outlineSetting;

        #endregion

        #region PROPERTIES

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
        /// Apply Shadow settings to the specified Shadow.
        /// </summary>
        public void StyleShadow(Shadow shadow)
        {
            // Unity's bool conversion on a component is false for both null and destroyed objects,
            // so a missing effect is skipped rather than styled; the Enabled flag is not read
            // here.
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
