/*
 * Groups battle, experience, starting currency, time and gold conversion settings with a rule
 * version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class SettingsRule {
				[ProtoMember(2)]
				public BattleRule Battle;
				[ProtoMember(3)]
				public Dictionary<ExperienceEventType, int> Experience;
				/// <summary>
				/// Keys are Currency numbers, so aliases such as Gem and Gems name one key.
				/// </summary>
				[ProtoMember(4)]
				public Dictionary<Currency, int> StartingCurrencies;
				[ProtoMember(5)]
				public TimeConversionRule TimeConversion;
				[ProtoMember(6)]
				public GoldConversionRule GoldConversion;
				[ProtoMember(8)]
				public int RuleVersion;
		}
}
