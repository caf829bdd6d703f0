using ProtoBuf;

namespace TrollsModel
{
	/// <summary>
	/// A float or bool that was never written reads back as 0 or false, not as any chosen default.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class LocalSettingsData {
		[ProtoMember(1)] public string Language;

		[ProtoMember(2)] public float MusicVolume;

		[ProtoMember(3)] public float SfxVolume;

		[ProtoMember(4)] public float UIVolume;

		[ProtoMember(5)] public bool Vibration;

		[ProtoMember(6)] public bool DamageNumbers;

		[ProtoMember(7)] public bool Healthbars;

		[ProtoMember(8)] public bool MojoNumbers;
	}
}
