using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel
{
		/// <summary>
		/// Deserialization skips the constructor, so any member absent from the data keeps its zero
		/// or null default.
		/// </summary>
		[ProtoContract(SkipConstructor = true)]
		public class VillageEntityRule : ILocalizedName, INamedRule, IPostProcess, IUpgradeName
		{
				/// <summary>
				/// True when the entity shares at least one flag with type. A type of 0 matches
				/// every entity. Example: Unit|Spell (3) with Spell (2) gives 3 &amp; 2 = 2, so
				/// true; with Building (4) gives 0, so false.
				/// </summary>
				public bool IsAnyUpgradeType(UpgradeType type)
				{
						return (UpgradeType & type) != 0 || (type == 0);
				}
				/// <summary>A human-readable name of the entity.</summary>
				[ProtoMember(1)]
				public string Name { get; set; }

				/// <summary>
				/// The relative path of the asset, including the filename, to instantiate.
				/// The path is relative to "Resources" asset folder.
				/// </summary>
				[ProtoMember(2)]
				public string Prefab;
				[ProtoMember(3)]
				public float X;
				[ProtoMember(4)]
				public float Y;
				/// <summary>
				/// Tag numbers, not declaration order, identify fields on the wire. A new member
				/// must take a number not already used here.
				/// </summary>
				[ProtoMember(7)]
				public string CampaignName;
				/// <summary>
				/// Derived on each access and never serialized. Both are false for null or empty
				/// strings.
				/// </summary>
				public bool IsBuilding { get { return !string.IsNullOrEmpty(UpgradeName); } }
				public bool IsCampaign { get { return !string.IsNullOrEmpty(CampaignName); } }
				[ProtoMember(9)]
				public bool Flipped;
				[ProtoMember(5)]
				public string UpgradeName { get; set; }
				[ProtoMember(10)]
				public UpgradeType UpgradeType;
				[ProtoMember(11)]
				public string SelectionSound;
				[ProtoMember(12)]
				public string ConstructionSitePrefab;
				[ProtoMember(13)]
				public string ConstructionSiteSound;
				[ProtoMember(14)]
				public ShopType ShopType;
				[ProtoMember(15)]
				public bool ComingSoon;
				/// <summary>The name to show in the client if different from Name. Set by PostProcess.</summary>
				[ProtoMember(8)]
				public string NameLocalizationKey { get; set; }

				/// <summary>
				/// SelectionSound is assigned after PostProcessUtil runs, so any sound from data is
				/// overwritten. A null Prefab yields just "Buildings/".
				/// </summary>
				public void PostProcess()
				{
						PostProcessUtil.PostProcess(this);
						SelectionSound = "Buildings/" + Prefab;
				}

				public override string ToString()
				{
						return ToStringUtil.ToString(this);
				}
		}
}
