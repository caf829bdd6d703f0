/*
 * Places the tutorial guide on screen; the last four names alias earlier positions.
 */
namespace TrollsModel.TutorialRules
{
		public enum GuidePosition
		{
				BottomLeft,
				TopLeft,
				BottomRight,
				TopRight,
				CENTER,
				TOP,
				LEFT,
				BOTTOM,
				Middle = CENTER,
				GuideTopLeft = TopLeft,
				GuideBottomRight = BottomRight,
				GuideTopRight = TopRight,
		}

}
