/*
 * Describes a tutorial step: its conditions, action, location, timing limits, events and
 * localization keys. PostProcess fills in any key left null with a key derived from Name.
 */
using System.Collections.Generic;
using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class TutorialRule : IAnalytics, INamedRule, IPostProcess
	{
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public List<TutorialConditionRule> Conditions { get; set; }

		[ProtoMember(9)]
		public TutorialActionRule Action { get; set; }

		[ProtoMember(10)]
		public LocationType Location { get; set; }

		[ProtoMember(11)]
		public int MinSessionTime { get; set; }

		[ProtoMember(12)]
		public int MinDelayTime { get; set; }

		[ProtoMember(13)]
		public Currency CollectCurrency { get; set; }

		[ProtoMember(16)]
		public TutorialEventRule PreEvent { get; set; }

		[ProtoMember(17)]
		public TutorialEventRule PostEvent { get; set; }
		
		[ProtoMember(18)]
		public string TextLocalizationKey { get; set; }
		
		[ProtoMember(19)]
		public string GuideLocalizationKey { get; set; }

		[ProtoMember(20)]
		public int AnalyticsId { get; set; }

		public void PostProcess()
		{
			// Only null is replaced; a loaded key that is empty stays empty.
			if (TextLocalizationKey == null)
			{
				// Name fight gives TUTORIAL_FIGHT_TEXT. ToUpperInvariant keeps the result the same
				// in every culture, and a null Name throws NullReferenceException.
				TextLocalizationKey = "TUTORIAL_" + Name.ToUpperInvariant() + "_TEXT";
			}

			if (GuideLocalizationKey == null)
			{
				GuideLocalizationKey = "TUTORIAL_" + Name.ToUpperInvariant() + "_GUIDE";
			}
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
