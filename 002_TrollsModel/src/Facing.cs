/*
 * Gives the horizontal direction an entity faces: left or right.
 */
namespace TrollsModel
{
		public enum Facing
		{
				Left,
				Right,
		}
}
