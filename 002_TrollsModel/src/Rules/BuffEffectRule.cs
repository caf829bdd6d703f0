/*
 * Describes one buff effect as a protobuf-net message; Type chooses the effect, and FlatBonus,
 * Bonus and the per-second amounts supply its values.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class BuffEffectRule
		{
				[ProtoMember(1)]
				public BuffEffectType Type;
				[ProtoMember(2)]
				public int FlatBonus;
				[ProtoMember(3)]
				public float Bonus;
				[ProtoMember(4)]
				public int DamagePerSecond;
				[ProtoMember(5)]
				public int HealPerSecond;
		}
}
