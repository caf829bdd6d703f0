/*
 * For one PowerLevel, a list of integers per BudgetType, as a protobuf map.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class PowerLevelBudgetRule : IPowerLevelFilter {
		[ProtoMember(1)] public int PowerLevel { get; set; }

		[ProtoMember(2)] public Dictionary<BudgetType, List<int>> Budgets;
	}
}
