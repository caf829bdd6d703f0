using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AIRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		/// <summary>The names of the unit's abilities this AI uses.</summary>
		[ProtoMember(2)] public List<string> Abilities;
	}
}
