using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AIRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }
	}
}
