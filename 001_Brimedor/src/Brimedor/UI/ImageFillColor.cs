/*
 * Tints imageToColor with the gradient colour at a value taken from the slider if one is set, else
 * from fillImage's fill amount, else zero. It samples again in Start and in every LateUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
	[ExecuteInEditMode]
	public class ImageFillColor : BehaviourExt
	{
		[SerializeField] private Image imageToColor;
		[SerializeField] private Image fillImage;
		[SerializeField] private Slider slider;
		[SerializeField] private Gradient gradient;

		/// <summary>
		/// Starts at -1, so the first call with any value from 0 to 1 always paints a colour.
		/// </summary>
		private float previousFillAmount = -1f;

		public void Reset()
		{
			imageToColor = GetComponentInChildren<Image>();
			fillImage    = GetComponentInChildren<Image>();
		}

		public void LateUpdate()
		{
			UpdateLayout();
		}

		public void Start()
		{
			UpdateLayout();
		}

		private void UpdateLayout()
		{
			float value = 0f;
			if (fillImage)
				value = fillImage.fillAmount;

			if (slider)
				value = slider.value;
			
			UpdateLayout(value);
		}

		public void UpdateLayout(float value)
		{
			if (imageToColor != null && Math.Abs(previousFillAmount - value) > Mathf.Epsilon)
			{
				imageToColor.color  = gradient.Evaluate(value);
				previousFillAmount = value;
			}
		}
		
	}
}
