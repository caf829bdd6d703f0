/*
 * Protobuf definition of a named buff: a status mask, its effects and visuals, effects applied on
 * expiry, and the buffs it removes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BuffRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public StatusEffectMask Status;

		[ProtoMember(3)] public List<BuffEffectRule> Effects;

		[ProtoMember(4)] public BuffFxRule Fx;

		[ProtoMember(5)] public List<ApplyEffectRule> OnExpired;

		[ProtoMember(6)] public List<string> RemovesBuffs;
	}
}
