/*
 * Protobuf definition of a delayed spawn at a column and row placement, with a viking or
 * projectile rule and a facing.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplySpawnRule : ITimedRule {
		[ProtoMember(1)] public float Delay { get; set; }

		[ProtoMember(2)] public ColumnSpawnType Column;

		[ProtoMember(3)] public RowSpawnType Row;

		[ProtoMember(4)] public SpawnVikingRule Viking;

		[ProtoMember(5)] public ProjectileRule Projectile;

		[ProtoMember(6)] public Facing Facing;

		public RuleType Type { get { return RuleType.Spawn; } }
	}
}
