/*
 * Protobuf definition of a level: an unlock flag, power level, template names, next and previous
 * level names, an inline template override, content type, localization key, level type, analytics
 * id and a tutorial flag. PostProcess fills an empty NameLocalizationKey from Name. Inside a
 * LevelRuleDictionary, RuleDictionary.PostProcessRules first sets an empty Name from the entry's
 * key, so the derived key follows that name.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Tags 3, 13 and 14 are unused.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class LevelRule : INamedRule, ILocalizedName, IAnalytics, IPowerLevelFilter, IPostProcess {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public bool AlwaysUnlocked;

		[ProtoMember(4)] public int PowerLevel { get; set; }

		[ProtoMember(5)] public List<string> Templates;

		[ProtoMember(6)] public List<string> NextLevels;

		[ProtoMember(7)] public List<string> PrevLevels;

		[ProtoMember(8)] public LevelTemplateRule TemplateOverride;

		/// <summary>The campaign the level belongs to.</summary>
		[ProtoMember(9)] public string GroupName;

		/// <summary>The campaign chapter the level belongs to.</summary>
		[ProtoMember(10)] public string SubGroupName;

		[ProtoMember(11)] public LevelContentType ContentType;

		[ProtoMember(12)] public string NameLocalizationKey { get; set; }

		[ProtoMember(15)] public LevelType Type;

		[ProtoMember(16)] public int AnalyticsId { get; set; }

		[ProtoMember(17)] public bool Tutorial;

		public void PostProcess() {
			PostProcessUtil.PostProcess(this);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
