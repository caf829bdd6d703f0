/*
 * Exposes a player entity's recharge times and its mojo and gem costs.
 */
namespace TrollsModel.Rules
{
		public interface IPlayerEntityRule
		{
				int InitialRechargeTime { get; set; }
				int RechargeTime { get; set; }
				int MojoCost { get; set; }
				int GemCost { get; set; }
		}
}
