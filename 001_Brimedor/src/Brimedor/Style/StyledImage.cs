/*
 * Applies an ImageStyleSetting to its Image and creates Shadow or Outline components on demand; it
 * restyles when the setting is reassigned and, through its base class, whenever StyleManager
 * reports a change, also in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    [ExecuteInEditMode]
    [AddComponentMenu("Brimedor/Styles/Styled Image")]
    public class StyledImage : StyledGraphic<Image>
    {
        #region FIELDS

        [SerializeField] private ImageStyleSetting imageStyleSetting;

        #endregion

        #region PROPERTIES

        public ImageStyleSetting ImageStyleSetting
        {
            get { return this.imageStyleSetting; }
            set 
            {
                // Reassigning the same setting does nothing, so restyling only runs on a real
                // change.
                if (value != this.imageStyleSetting)
                {
                    this.imageStyleSetting = value;
                    this.OnStyleChanged();
                }
            }
        }

        #endregion
        
        #region PUBLIC METHODS
        
        public override void OnStyleChanged()
        {
            if (this.ImageStyleSetting == null)
            {
                Log.ErrorNullRef("GUI", "StyleSetting", this);
                return;
            }
            
            this.ImageStyleSetting.StyleImage(this.Graphic);

            //Apply shadow
            if (this.Shadow == null && this.ImageStyleSetting.ShadowSetting.Enabled)
            {
                // A Shadow is added only if none is referenced and the setting enables it; with
                // Enabled false and no Shadow, StyleShadow then receives null and returns early.
                this.Shadow = this.GameObject.AddComponent<Shadow>();
            }
            this.ImageStyleSetting.StyleShadow(this.Shadow);

            //Apply outline
            if (this.Outline == null && this.ImageStyleSetting.OutlineSetting.Enabled)
            {
                this.Outline = this.GameObject.AddComponent<Outline>();
            }
            this.ImageStyleSetting.StyleOutline(this.Outline);
        }
        
        #endregion
    }
}
