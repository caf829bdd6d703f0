/*
 * Protobuf battle-wide values: cooldown and mojo sell factors, a viking warning distance and
 * generic ability tags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BattleRule {
		[ProtoMember(1)] public float CooldownSellFactor;

		[ProtoMember(2)] public float MojoSellFactor;

		[ProtoMember(3)] public float VikingWarningDistance;

		[ProtoMember(4)] public List<string> GenericAbilityTags;
	}
}
