/*
 * Three tile flags: grid reserving, viking blocking and flat projectile targeting blocking.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TileRule {
		[ProtoMember(1)] public bool ReserveGrid;

		[ProtoMember(2)] public bool BlockVikings;

		[ProtoMember(3)] public bool BlockFlatProjectileTargeting;
	}
}
