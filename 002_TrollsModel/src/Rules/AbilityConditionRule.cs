/*
 * Holds one condition on an ability as a protobuf-net message, checked by Type against Value or
 * BuffName, with Once marking one-time use.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class AbilityConditionRule
		{
				[ProtoMember(1)]
				public AbilityConditionType Type;
				[ProtoMember(2)]
				public bool Once;
				[ProtoMember(3)]
				public float Value;
				[ProtoMember(4)]
				public string BuffName;
		}
}
