/*
 * Protobuf limits on an army: maximum counts of units, spells and ultimates, and a list of banned
 * names for each.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ArmyRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int MaxUnits;

		[ProtoMember(3)] public int MaxSpells;

		[ProtoMember(4)] public int MaxUltimates;

		/// <summary>
		/// Each banned list is null when it is absent from the data.
		/// </summary>
		[ProtoMember(5)] public List<string> BannedUnits;

		[ProtoMember(6)] public List<string> BannedSpells;

		[ProtoMember(7)] public List<string> BannedUltimates;
	}
}
