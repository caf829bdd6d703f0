/*
 * Protobuf contract of four animation name strings and a preview name list under fields 1 to 5,
 * built without its constructor.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitAnimationRule {
		[ProtoMember(1)] public string Idle;

		[ProtoMember(2)] public string ReadyIdle;

		[ProtoMember(3)] public string Spawn;

		[ProtoMember(4)] public string Death;

		[ProtoMember(5)] public List<string> PreviewAnimations;
	}
}
