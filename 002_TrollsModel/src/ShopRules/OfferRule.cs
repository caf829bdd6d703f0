/*
 * Describes a shop offer and derives its name and description localization keys from Name through
 * LocalizationUtil the first time they are read.
 */
using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel.ShopRules
{
	[ProtoContract(SkipConstructor = true)]
	public class OfferRule : IIconName, ILocalizedDesc, ILocalizedName, INamedRule, IPostProcess, ISortOrder {

		[ProtoMember(1)] public string Name { get; set; }

		private string nameLocalizationkey;

		[ProtoMember(16)] public string IconName { get; set; }

		[ProtoMember(17)] public string LeftFlavorKey { get; set; }

		[ProtoMember(18)] public string RightFlavorKey { get; set; }

		[ProtoMember(19)] public string ProductId { get; set; }

		private string descLocalizationkey;

		[ProtoMember(20)]
		public int SortOrder { get; set; }

		public string NameLocalizationKey
		{
			get 
			{
				// The key is recomputed while it is empty and cached once it is non-empty, so a
				// later change to Name does not show up.
				if (string.IsNullOrEmpty(nameLocalizationkey))
				{
					nameLocalizationkey = LocalizationUtil.CreateNamedRuleString(Name);
				}

				return nameLocalizationkey;

			}
			// The setter discards its value and the property has no ProtoMember, so the key always
			// comes from Name.
			set { }
		}

		public string DescLocalizationKey
		{
			get
			{
				if (string.IsNullOrEmpty(descLocalizationkey))
				{
					descLocalizationkey = LocalizationUtil.CreateDescRuleString(Name);
				}
				return descLocalizationkey;
			}
			set { }
		}

		public void PostProcess()
		{
			PostProcessUtil.PostProcess(this);
		}
	}
}
