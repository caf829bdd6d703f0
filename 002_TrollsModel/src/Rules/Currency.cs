/*
 * Lists currencies; the later names are aliases sharing the same numbers.
 */
namespace TrollsModel.Rules
{
		public enum Currency
		{
				None,
				Gold,
				Supply,
				Gems,
				Stars,
				Gem = Gems,
				DIAMOND = Gems,
				NONE = None,
				gold = Gold,
				Mojo = Supply,
		}
}
