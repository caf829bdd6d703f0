/*
 * Protobuf definition of a power curve: lists of durations, breaks and wave flags, plus enemy
 * weights, special enemy counts, budgets and enemy power levels keyed by power level.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class PowerCurveRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public List<int> Durations;

		[ProtoMember(3)] public List<int> Breaks;

		[ProtoMember(4)] public List<bool> Waves;

		[ProtoMember(5)] public List<EnemyWeightRule> NormalEnemyWeights;

		[ProtoMember(6)] public List<EnemyDistributionRule> SpecialEnemyCounts;

		[ProtoMember(7)] public List<PowerLevelBudgetRule> PowerLevelBudgets;

		[ProtoMember(8)] public List<EnemyPowerLevelRule> EnemiesForPowerLevels;
	}
}
