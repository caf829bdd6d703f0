/*
 * Picks a battle mode: the default one, or one with preplaced units.
 */
namespace TrollsModel.Rules {
		public enum GameMode
		{
				Default,
				Preplace,
		}
}
