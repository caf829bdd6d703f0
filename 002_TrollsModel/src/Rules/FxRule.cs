/*
 * Protobuf definition of a delayed effect: a visual with an offset, a sound and sound tag, a
 * count, centering, attachment point, camera shake and vibration.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class FxRule : ITimedRule {
		[ProtoMember(1)] public float Delay { get; set; }

		[ProtoMember(2)] public string Visual;

		[ProtoMember(3)] public float VisualX;

		[ProtoMember(4)] public float VisualY;

		[ProtoMember(5)] public string Sound;

		[ProtoMember(6)] public string SoundTag;

		[ProtoMember(7)] public int Count;

		[ProtoMember(8)] public RelativeTargetingType CenterAt;

		[ProtoMember(9)] public AttachmentPoint AttachmentPoint;

		[ProtoMember(10)] public float CameraShake;

		[ProtoMember(11)] public bool Vibration;

		/// <summary>
		/// Computed as RuleType.Fx and not serialized.
		/// </summary>
		public RuleType Type { get { return RuleType.Fx; } }
	}
}
