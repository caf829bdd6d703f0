using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ProjectileRule : INamedRule, ITargetingRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public ProjectileType Type;

		[ProtoMember(3)] public float Speed;

		[ProtoMember(4)] public float Range;

		[ProtoMember(5)] public int Charges;

		[ProtoMember(6)] public bool Return;

		[ProtoMember(7)] public List<ApplyEffectRule> Effects;

		[ProtoMember(8)] public TargetingRule Targeting { get; set; }

		/// <summary>How a seeking projectile finds a new target when it loses its own.</summary>
		[ProtoMember(9)] public TargetingRule Retargeting;
	}
}
