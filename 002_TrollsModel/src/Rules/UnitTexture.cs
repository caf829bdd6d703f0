/*
 * Describes one texture state of a unit by Health, Tag, offset and scale, and provides three
 * defaults that UnitRule uses when a unit lists no textures.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitTexture {
		[ProtoMember(1)] public float Health { get; set; }

		[ProtoMember(2)] public string Tag { get; set; }

		[ProtoMember(3)] public float XOffset { get; set; }

		[ProtoMember(4)] public float YOffset { get; set; }

		[ProtoMember(5)] public float XScale { get; set; }

		[ProtoMember(6)] public float YScale { get; set; }

		/// <summary>
		/// These are shared mutable instances: readonly only fixes the reference, so setting a
		/// property on one changes every list that holds it.
		/// </summary>
		public static readonly UnitTexture DefaultNormal = new UnitTexture {
			Health = 0.666f,
			Tag = "Head",
			XOffset = 0f,
			YOffset = 0f,
			XScale = 1f,
			YScale = 1f,
		};

		public static readonly UnitTexture DefaultDamaged = new UnitTexture {
			Health = 0.333f,
			Tag = "Head",
			XOffset = 0.5f,
			YOffset = 0f,
			XScale = 1f,
			YScale = 1f,
		};

		public static readonly UnitTexture DefaultDeath = new UnitTexture {
			Health = 0f,
			Tag = "Head",
			XOffset = 0f,
			YOffset = -0.5f,
			XScale = 1f,
			YScale = 1f,
		};

	}
}
