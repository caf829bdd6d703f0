/*
 * Names a level background and the sprite it uses.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelBackgroundRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string Sprite;
	}
}
