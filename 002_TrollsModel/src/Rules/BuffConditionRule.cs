/*
 * A BuffConditionType applied to a list of buff names, as a protobuf message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BuffConditionRule {
		[ProtoMember(1)] public BuffConditionType Type;

		[ProtoMember(2)] public List<string> Buffs;
	}
}
