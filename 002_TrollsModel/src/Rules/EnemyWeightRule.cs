/*
 * Weights keyed by enemy name for one PowerLevel, plus a separate RandomWeight, as a protobuf
 * message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class EnemyWeightRule : IPowerLevelFilter {
		[ProtoMember(1)] public int PowerLevel { get; set; }

		[ProtoMember(2)] public Dictionary<string, int> EnemyWeights;

		[ProtoMember(3)] public int RandomWeight;
	}
}
