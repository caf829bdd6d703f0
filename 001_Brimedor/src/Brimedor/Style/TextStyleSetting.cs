/*
 * Adds font settings to the shared shadow and outline style and copies font, size, style and
 * colour onto a UI Text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
	[Serializable]
	public class TextStyleSetting : GraphicStyleSetting
	{
		#region PROPERTIES

		[SerializeField] private FontSetting fontSetting;

		public FontSetting FontSetting
		{
			get { return this.fontSetting; }
			set { this.fontSetting = value; }
		}

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Apply FontSetting settings to the specified Text.
		/// </summary>

		public void StyleText(Text text)
		{
			// An unset Font is written too, replacing the Text's font with null, unlike the sprite
			// check in ImageStyleSetting.
			text.font = this.FontSetting.Font;
			text.fontSize = this.FontSetting.Size;
			text.fontStyle = this.FontSetting.Style;
			text.color = this.FontSetting.Color;
		}
	

		#endregion
	}

}
