/*
 * Names the layers a level template is built from: zone, mode, tile, tweak.
 */
namespace TrollsModel.Rules
{
		public enum TemplateLayer
		{
				Zone,
				Mode,
				Tile,
				Tweak,
		}
}
