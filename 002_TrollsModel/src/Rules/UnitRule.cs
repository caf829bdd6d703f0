/*
 * Describes a unit type, with its levels, prefab, side, size, visuals and sounds, serialized with
 * protobuf-net. PostProcess completes a loaded rule by rebuilding its sound rule from Name and by
 * supplying three default textures when none were loaded.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitRule : IIconName, ILocalizedName, INamedRule, IPostProcess, ISelectable, ISortOrder, IContainsLevels<UnitLevelRule> {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string IconName { get; set; }

		[ProtoMember(3)] public List<UnitLevelRule> Levels { get; set; }

		[ProtoMember(4)] public string Prefab;

		[ProtoMember(5)] public UnitSide Side;

		[ProtoMember(6)] public int SortOrder { get; set; }

		[ProtoMember(7)] public UnitClass Class { get; set; }

		[ProtoMember(8)] public float Width;

		[ProtoMember(9)] public float Height;

		[ProtoMember(10)] public List<string> Categories { get; set; }

		// sound related

		[ProtoMember(14)] public string ImpactSoundTag;

		// visual related

		[ProtoMember(17)] public Dictionary<string, string> Renderers;

		[ProtoMember(20)] public UnitAnimationRule Animations { get; set; }

		[ProtoMember(21)] public string NameLocalizationKey { get; set; }

		[ProtoMember(22)] public float VikingSpawnXOffset { get; set; }

		[ProtoMember(27)] public UnitSoundRule Sounds { get; set; }

		[ProtoMember(29)] public TileRule Tile { get; set; }

		[ProtoMember(31)] public bool Selectable { get; set; }

		[ProtoMember(32)] public List<UnitTexture> Textures { get; set; }

		[ProtoMember(33)] public AttachedUnitRule AttachedUnit { get; set; }

		[ProtoMember(34)] public bool Immovable { get; set; }

		/// <summary>The AI class to add to the unit; empty for its side's default.</summary>
		[ProtoMember(35)] public string AI;


		public void PostProcess() {
			PostProcessUtil.PostProcess(this, this);

			// Replaces Sounds on every call, so a loaded Sounds value is never kept and its tags
			// come only from Name.
			Sounds = new UnitSoundRule {
				Name = Name
			};
			// Must come after Name is assigned, since UnitSoundRule.PostProcess builds each tag
			// from Name.
			Sounds.PostProcess();

			// Null and empty both get the defaults. The three entries are shared static instances,
			// so setting a property on one changes it for every unit that uses the defaults.
			if (Textures == null || Textures.Count == 0) {
				Textures = new List<UnitTexture>(3);
				Textures.Add(UnitTexture.DefaultNormal);
				Textures.Add(UnitTexture.DefaultDamaged);
				Textures.Add(UnitTexture.DefaultDeath);
			}
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
