/*
 * A named list of LevelRewardEntryRule rows, with the list stored under tag 5 rather than 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelRewardRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(5)] public List<LevelRewardEntryRule> Entries;
	}
}
