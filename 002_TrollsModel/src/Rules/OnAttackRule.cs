/*
 * Effects to apply and buff names to remove when the attack event fires.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class OnAttackRule {
		[ProtoMember(1)] public List<ApplyEffectRule> Effects;

		[ProtoMember(2)] public List<string> RemovesBuffs;
	}
}
