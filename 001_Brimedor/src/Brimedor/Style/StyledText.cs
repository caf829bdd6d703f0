/*
 * Applies a TextStyleSetting to its Text, adding Shadow or Outline components when enabled, and
 * restyles on reassignment or on any StyleManager change, including in edit mode.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Brimedor.Style
{
	[AddComponentMenu("Brimedor/Styles/Styled Text")]
    [ExecuteInEditMode]
	public class StyledText : StyledGraphic<Text>
	{
		#region FIELDS

		/// <summary>
		/// Serialized references under the old name styleSetting still load here.
		/// </summary>
		[FormerlySerializedAs("styleSetting"),SerializeField]
		private TextStyleSetting textStyleSetting;

	    #endregion
		#region PROPERTIES

		public TextStyleSetting TextStyleSetting
		{
			get { return this.textStyleSetting; }
			set
			{
				if (value != this.textStyleSetting)
				{
					this.textStyleSetting = value;
					this.OnStyleChanged();
				}
			}
		}
		#endregion

		#region PUBLIC METHODS

		public override void OnStyleChanged()
		{
			if (this.TextStyleSetting == null)
			{
				Log.ErrorNullRef("GUI", "StyleSetting", this);
				return;
			}

			this.TextStyleSetting.StyleText(this.Graphic);

			//Apply shadow
			if (Shadow == null && this.TextStyleSetting.ShadowSetting.Enabled)
			{
				this.Shadow = this.GameObject.AddComponent<Shadow>();
			}
			this.TextStyleSetting.StyleShadow(this.Shadow);

			//Apply outline
			if (Outline == null && this.TextStyleSetting.OutlineSetting.Enabled)
			{
				// An existing Outline is kept and restyled even when the setting disables it; only
				// its creation depends on Enabled.
				this.Outline = this.GameObject.AddComponent<Outline>();
			}
			this.TextStyleSetting.StyleOutline(this.Outline);
		}

		#endregion
	}
}
