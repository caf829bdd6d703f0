using Brimedor;
using UnityEngine;
/// <summary>
/// This script allows an outer bounds rect to be used to calculate the offset of a rect.
/// </summary>
public class ParallaxOffset : MonoBehaviour
{
	[SerializeField]
	private RectTransform targetRect;

	private RectTransform thisRect;

	private float scale;
	
	private void Start()
	{
		thisRect = GetComponent<RectTransform>();
		if (thisRect != null && targetRect != null)
		{
			float targetWidth = targetRect.rect.width;
			float thisWidth = thisRect.rect.width;
			float thisCropWidth = ScreenHelper.AspectRatio * thisRect.rect.height;
		
			// Ratio of this rect's scrollable width to the target's; for example widths 1200 and
			// 2000 with a 1000 crop give 200/1000 = 0.2.
			scale = (thisWidth - thisCropWidth) / (targetWidth - thisCropWidth);
		}
	}

	private void Update()
	{
		if (thisRect != null && targetRect != null)
		{
			float totalOffset = targetRect.localPosition.x*scale;
			// The target's own offset is subtracted because this rect moves with it, leaving the
			// net parallax shift.
			float relativeOffset = totalOffset - targetRect.localPosition.x;		
		
			thisRect.localPosition = new Vector3(relativeOffset, thisRect.localPosition.y, 0f);
		}
	}
}
