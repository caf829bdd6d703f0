using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TrollsModel;
using TrollsModel.Ads;
using TrollsModel.Push;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;

public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>
	/// Each type handled by this model has a fixed key from 0 to 175, and the capacity of 176
	/// equals the entry count. A new type takes the next free key, and the capacity should grow
	/// with it. Changing an existing key changes which handler that type is routed to.
	/// </summary>
	private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>(176)
	{
		{
			typeof(AchievementData),
			0
		},
		{
			typeof(ConfigurationData),
			1
		},
		{
			typeof(AppRequestData),
			2
		},
		{
			typeof(ArmyData),
			3
		},
		{
			typeof(DebugSettingsData),
			4
		},
		{
			typeof(GameProgressData),
			5
		},
		{
			typeof(GooglePlayVerificationRequest),
			6
		},
		{
			typeof(HighscoreData),
			7
		},
		{
			typeof(HordeData),
			8
		},
		{
			typeof(IOSVerificationRequest),
			9
		},
		{
			typeof(LocalSettingsData),
			10
		},
		{
			typeof(LoginSettingsData),
			11
		},
		{
			typeof(PromoCodeResponse),
			12
		},
		{
			typeof(PushData),
			13
		},
		{
			typeof(AbilityConditionRule),
			14
		},
		{
			typeof(AbilityParametersPlayAnimationRule),
			15
		},
		{
			typeof(AbilityParametersSwapLaneRule),
			16
		},
		{
			typeof(AbilityRule),
			17
		},
		{
			typeof(AchievementLevelRule),
			18
		},
		{
			typeof(AchievementRule),
			19
		},
		{
			typeof(AIRule),
			20
		},
		{
			typeof(ApplyAttackRule),
			21
		},
		{
			typeof(ApplyBuffRule),
			22
		},
		{
			typeof(ApplyEffectRule),
			23
		},
		{
			typeof(ApplyHealRule),
			24
		},
		{
			typeof(ApplyKnockbackRule),
			25
		},
		{
			typeof(ApplySpawnRule),
			26
		},
		{
			typeof(ArmyRule),
			27
		},
		{
			typeof(AttachedUnitRule),
			28
		},
		{
			typeof(BattleRule),
			29
		},
		{
			typeof(BuffConditionRule),
			30
		},
		{
			typeof(BuffEffectRule),
			31
		},
		{
			typeof(BuffFxRule),
			32
		},
		{
			typeof(BuffFxVisualRule),
			33
		},
		{
			typeof(BuffRule),
			34
		},
		{
			typeof(BuildingLevelRule),
			35
		},
		{
			typeof(BuildingRule),
			36
		},
		{
			typeof(CampaignChapterRule),
			37
		},
		{
			typeof(CampaignRule),
			38
		},
		{
			typeof(DurationRule),
			39
		},
		{
			typeof(EnemyDistributionRule),
			40
		},
		{
			typeof(EnemyPowerLevelRule),
			41
		},
		{
			typeof(EnemyUnitLevelRule),
			42
		},
		{
			typeof(EnemyWeightRule),
			43
		},
		{
			typeof(FxRule),
			44
		},
		{
			typeof(GameRules),
			45
		},
		{
			typeof(GoldConversionRule),
			46
		},
		{
			typeof(LaneRule),
			47
		},
		{
			typeof(LevelBackgroundRule),
			48
		},
		{
			typeof(LevelRewardEntryRule),
			49
		},
		{
			typeof(LevelRewardRule),
			50
		},
		{
			typeof(LevelRule),
			51
		},
		{
			typeof(LevelStatRule),
			52
		},
		{
			typeof(LevelTemplateRule),
			53
		},
		{
			typeof(LevelUpgradeRule),
			54
		},
		{
			typeof(ObjectiveRule),
			55
		},
		{
			typeof(OnAttackRule),
			56
		},
		{
			typeof(PlayerUnitLevelRule),
			57
		},
		{
			typeof(PowerCurveRule),
			58
		},
		{
			typeof(PowerLevelBudgetRule),
			59
		},
		{
			typeof(PriceLimit),
			60
		},
		{
			typeof(ProjectileRule),
			61
		},
		{
			typeof(ProvidedUpgradeRule),
			62
		},
		{
			typeof(ResourceRule),
			63
		},
		{
			typeof(RulesExportHack),
			64
		},
		{
			typeof(ServerRules),
			65
		},
		{
			typeof(SettingsRule),
			66
		},
		{
			typeof(SpawnVikingRule),
			67
		},
		{
			typeof(SpellLevelRule),
			68
		},
		{
			typeof(SpellRule),
			69
		},
		{
			typeof(SupplyCostRule),
			70
		},
		{
			typeof(TargetingRule),
			71
		},
		{
			typeof(TileMapRule),
			72
		},
		{
			typeof(TileRule),
			73
		},
		{
			typeof(TimeConversionRule),
			74
		},
		{
			typeof(TimedEventRule),
			75
		},
		{
			typeof(TimedOfferEventRule),
			76
		},
		{
			typeof(TriggerConditionRule),
			77
		},
		{
			typeof(TriggerRule),
			78
		},
		{
			typeof(UnitAnimationRule),
			79
		},
		{
			typeof(UnitLevelRule),
			80
		},
		{
			typeof(UnitRule),
			81
		},
		{
			typeof(UnitSetupRule),
			82
		},
		{
			typeof(UnitSoundRule),
			83
		},
		{
			typeof(UnitTexture),
			84
		},
		{
			typeof(UpgradeLevelRule),
			85
		},
		{
			typeof(UpgradeRule),
			86
		},
		{
			typeof(UpgradeUnlockRule),
			87
		},
		{
			typeof(UpgradeValue),
			88
		},
		{
			typeof(WeeklyEventRule),
			89
		},
		{
			typeof(YearlyEventRule),
			90
		},
		{
			typeof(OfferRule),
			91
		},
		{
			typeof(SocialData),
			92
		},
		{
			typeof(TutorialData),
			93
		},
		{
			typeof(GuideRule),
			94
		},
		{
			typeof(TutorialActionRule),
			95
		},
		{
			typeof(TutorialConditionRule),
			96
		},
		{
			typeof(TutorialEventRule),
			97
		},
		{
			typeof(TutorialRule),
			98
		},
		{
			typeof(VerificationResponse),
			99
		},
		{
			typeof(VillageEntityRule),
			100
		},
		{
			typeof(AchievementData.AchievementState),
			101
		},
		{
			typeof(KeyValuePair<AdNetwork, int>),
			102
		},
		{
			typeof(AdNetwork),
			103
		},
		{
			typeof(AppRequestData.AppRequestType),
			104
		},
		{
			typeof(KeyValuePair<string, int>),
			105
		},
		{
			typeof(KeyValuePair<LevelType, int>),
			106
		},
		{
			typeof(LocationType),
			107
		},
		{
			typeof(KeyValuePair<DeploymentType, string>),
			108
		},
		{
			typeof(PushType),
			109
		},
		{
			typeof(PushSource),
			110
		},
		{
			typeof(AbilityConditionType),
			111
		},
		{
			typeof(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode),
			112
		},
		{
			typeof(Death),
			113
		},
		{
			typeof(AchievementType),
			114
		},
		{
			typeof(UpgradeType),
			115
		},
		{
			typeof(Currency),
			116
		},
		{
			typeof(LevelType),
			117
		},
		{
			typeof(AttackType),
			118
		},
		{
			typeof(ColumnSpawnType),
			119
		},
		{
			typeof(RowSpawnType),
			120
		},
		{
			typeof(Facing),
			121
		},
		{
			typeof(AttachmentPoint),
			122
		},
		{
			typeof(BuffConditionType),
			123
		},
		{
			typeof(BuffEffectType),
			124
		},
		{
			typeof(StatusEffectMask),
			125
		},
		{
			typeof(KeyValuePair<Currency, int>),
			126
		},
		{
			typeof(RelativeTargetingType),
			127
		},
		{
			typeof(LevelContentType),
			128
		},
		{
			typeof(TemplateLayer),
			129
		},
		{
			typeof(GameMode),
			130
		},
		{
			typeof(ObjectiveType),
			131
		},
		{
			typeof(KeyValuePair<BudgetType, List<int>>),
			132
		},
		{
			typeof(ProjectileType),
			133
		},
		{
			typeof(UpgradeId),
			134
		},
		{
			typeof(KeyValuePair<string, AchievementRule>),
			135
		},
		{
			typeof(KeyValuePair<string, BuffRule>),
			136
		},
		{
			typeof(KeyValuePair<string, CampaignRule>),
			137
		},
		{
			typeof(KeyValuePair<string, BuildingRule>),
			138
		},
		{
			typeof(KeyValuePair<string, LaneRule>),
			139
		},
		{
			typeof(KeyValuePair<string, LevelRule>),
			140
		},
		{
			typeof(KeyValuePair<string, LevelTemplateRule>),
			141
		},
		{
			typeof(KeyValuePair<string, ObjectiveRule>),
			142
		},
		{
			typeof(KeyValuePair<string, PowerCurveRule>),
			143
		},
		{
			typeof(KeyValuePair<string, ResourceRule>),
			144
		},
		{
			typeof(KeyValuePair<string, SpellRule>),
			145
		},
		{
			typeof(KeyValuePair<string, TileMapRule>),
			146
		},
		{
			typeof(KeyValuePair<string, UnitRule>),
			147
		},
		{
			typeof(KeyValuePair<string, UpgradeRule>),
			148
		},
		{
			typeof(KeyValuePair<string, ArmyRule>),
			149
		},
		{
			typeof(KeyValuePair<string, VillageEntityRule>),
			150
		},
		{
			typeof(KeyValuePair<string, TutorialRule>),
			151
		},
		{
			typeof(KeyValuePair<string, OfferRule>),
			152
		},
		{
			typeof(KeyValuePair<string, TimedEventRule>),
			153
		},
		{
			typeof(KeyValuePair<string, LevelBackgroundRule>),
			154
		},
		{
			typeof(KeyValuePair<string, LevelRewardRule>),
			155
		},
		{
			typeof(KeyValuePair<ExperienceEventType, int>),
			156
		},
		{
			typeof(TargetingType),
			157
		},
		{
			typeof(UnitSideTargeting),
			158
		},
		{
			typeof(TargetingFlag),
			159
		},
		{
			typeof(TargetingSelectionType),
			160
		},
		{
			typeof(TimedEventType),
			161
		},
		{
			typeof(UnitEffectTriggerType),
			162
		},
		{
			typeof(KeyValuePair<string, AbilityRule>),
			163
		},
		{
			typeof(KeyValuePair<string, AIRule>),
			164
		},
		{
			typeof(UnitSide),
			165
		},
		{
			typeof(KeyValuePair<string, string>),
			166
		},
		{
			typeof(UnitClass),
			167
		},
		{
			typeof(KeyValuePair<string, DateTime>),
			168
		},
		{
			typeof(GuidePosition),
			169
		},
		{
			typeof(ActionId),
			170
		},
		{
			typeof(TutorialConditionType),
			171
		},
		{
			typeof(ShopType),
			172
		},
		{
			typeof(DeploymentType),
			173
		},
		{
			typeof(BudgetType),
			174
		},
		{
			typeof(ExperienceEventType),
			175
		}
	};

	public TrollsSerializer()
	{
	}

	/// <summary>
	/// Writes the fields of an AchievementData. A field holding its default value (null, 0,
	/// Incomplete) is left out of the output, so it costs no bytes.
	/// </summary>
	private static void Write(AchievementData actualObject, ProtoWriter writer)
	{
		// Only the exact type is accepted. A subclass would lose its extra members without any
		// error, so it throws instead.
		if (actualObject.GetType() != typeof(AchievementData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementData), actualObject.GetType());
		}
		string name = actualObject.Name;
		// A null name writes nothing. On read the field is then absent, and Name keeps whatever
		// the target object already holds.
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		float percentComplete = actualObject.PercentComplete;
		// A value of 0f is omitted. An object created by the reader without a constructor already
		// holds 0f, so the round trip still gives 0f.
		if (percentComplete != 0f)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(percentComplete, writer);
		}
		AchievementData.AchievementState state = actualObject.State;
		// Incomplete maps to wire value 0 and counts as the default, so it is never written. The
		// reader gets it back from the zeroed object.
		if (state != AchievementData.AchievementState.Incomplete)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			// The switch ties wire numbers to named members, not to the enum's underlying values.
			// Renumbering the enum keeps old data readable only if these cases stay as they are.
			switch (state)
			{
			case AchievementData.AchievementState.Incomplete:
				ProtoWriter.WriteInt32(0, writer);
				// State is the last field written, so returning here ends the method the same way
				// a break would.
				return;
			case AchievementData.AchievementState.Finished:
				ProtoWriter.WriteInt32(1, writer);
				return;
			case AchievementData.AchievementState.Granted:
				ProtoWriter.WriteInt32(2, writer);
				return;
			case AchievementData.AchievementState.Seen:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				// An undefined enum value fails the write rather than emitting a number the reader
				// would reject.
				ProtoWriter.ThrowEnumException(writer, state);
				break;
			}
		}
	}

	/// <summary>
	/// Fills actualObject, or creates one if it is null, from a message. The loop continues until
	/// ReadFieldHeader reports the end with a value of 0 or less.
	/// </summary>
	private static AchievementData Read(AchievementData actualObject, ProtoReader source)
	{
		while (true)
		{
			AchievementData.AchievementState state;
			float percentComplete;
			string name;
			int field = source.ReadFieldHeader();
			if (field <= 0)
			{
				// An empty message still produces an object instead of null.
				// GetUninitializedObject skips constructors and field initializers, so every
				// member starts zeroed.
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					// The new instance is registered with the reader before any field is read, so
					// later references in the stream can resolve to this object.
					ProtoReader.NoteObject(actualObject, source);
				}
				return actualObject;
			}
			else if (field == 1)
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				name = source.ReadString();
				// A null string is skipped, so it never overwrites an existing Name.
				if (name == null)
				{
					continue;
				}
				actualObject.Name = name;
			}
			else if (field == 5)
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				percentComplete = source.ReadSingle();
				actualObject.PercentComplete = percentComplete;
			}
			else if (field != 6)
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				source.SkipField();
			}
			else
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				int value = source.ReadInt32();
				if (value == 0)
				{
					state = AchievementData.AchievementState.Incomplete;
				}
				else if (value == 1)
				{
					state = AchievementData.AchievementState.Finished;
				}
				else if (value == 2)
				{
					state = AchievementData.AchievementState.Granted;
				}
				else if (value != 3)
				{
					// Wire values other than 0 to 3 raise an error here.
					source.ThrowEnumException(typeof(AchievementData.AchievementState), value);
					// This line runs only if ThrowEnumException returns. State then falls back to
					// Incomplete.
					state = AchievementData.AchievementState.Incomplete;
				}
				else
				{
					state = AchievementData.AchievementState.Seen;
				}
				AchievementData.AchievementState state1 = state;
				actualObject.State = state1;
			}
		}
	}

	/// <summary>
	/// Writes ConfigurationData. Null collections write nothing. An empty collection also writes
	/// nothing, so on read the two cannot be told apart.
	/// </summary>
	private static void Write(ConfigurationData actualObject, ProtoWriter writer)
	{
		if (actualObject.GetType() != typeof(ConfigurationData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ConfigurationData), actualObject.GetType());
		}
		Dictionary<AdNetwork, int> offerWallWeights = actualObject.OfferWallWeights;
		if (offerWallWeights != null)
		{
			// Each dictionary entry is written as its own length-delimited sub-message under
			// repeated field 1. For example, three entries produce three field-1 records.
			// Iteration order follows the dictionary and carries no meaning.
			foreach (KeyValuePair<AdNetwork, int> keyValuePair in offerWallWeights)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// StartSubItem and EndSubItem must stay paired around the entry write, because the
				// token records where the length prefix goes.
				SubItemToken subItemToken = ProtoWriter.StartSubItem(null, writer);
				TrollsSerializer.Write(keyValuePair, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
		}
		List<AdNetwork> videoAdPriorities = actualObject.VideoAdPriorities;
		if (videoAdPriorities != null)
		{
			// Elements are written unpacked, with one header per item. List order is kept, which
			// matters because the position of each network in this list is its priority.
			foreach (AdNetwork adNetwork in videoAdPriorities)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				AdNetwork adNetwork1 = adNetwork;
				switch (adNetwork1)
				{
				// Invalid is still written, as 0. Inside a list no value is treated as a default
				// to skip, so a list of [Invalid, Tapjoy] writes 0 then 8.
				case AdNetwork.Invalid:
					ProtoWriter.WriteInt32(0, writer);
					break;
				case AdNetwork.Trollster:
					ProtoWriter.WriteInt32(1, writer);
					break;
				case AdNetwork.Chartboost:
					ProtoWriter.WriteInt32(2, writer);
					break;
				case AdNetwork.Flurry:
					ProtoWriter.WriteInt32(3, writer);
					break;
				case AdNetwork.AdColony:
					ProtoWriter.WriteInt32(4, writer);
					break;
				case AdNetwork.Applovin:
					ProtoWriter.WriteInt32(5, writer);
					break;
				case AdNetwork.Everyplay:
					ProtoWriter.WriteInt32(6, writer);
					break;
				case AdNetwork.Applifier:
					ProtoWriter.WriteInt32(7, writer);
					break;
				case AdNetwork.Tapjoy:
					ProtoWriter.WriteInt32(8, writer);
					break;
				default:
					ProtoWriter.ThrowEnumException(writer, adNetwork1);
					break;
				}
			}
		}
		List<AdNetwork> interstitialAdPriorities = actualObject.InterstitialAdPriorities;
		if (interstitialAdPriorities != null)
		{
			foreach (AdNetwork adNetwork2 in interstitialAdPriorities)
			{
				// This uses the same number mapping as field 2. The two switches must change
				// together, or the two priority lists will disagree on the wire.
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				AdNetwork adNetwork3 = adNetwork2;
				switch (adNetwork3)
				{
				case AdNetwork.Invalid:
					ProtoWriter.WriteInt32(0, writer);
					break;
				case AdNetwork.Trollster:
					ProtoWriter.WriteInt32(1, writer);
					break;
				case AdNetwork.Chartboost:
					ProtoWriter.WriteInt32(2, writer);
					break;
				case AdNetwork.Flurry:
					ProtoWriter.WriteInt32(3, writer);
					break;
				case AdNetwork.AdColony:
					ProtoWriter.WriteInt32(4, writer);
					break;
				case AdNetwork.Applovin:
					ProtoWriter.WriteInt32(5, writer);
					break;
				case AdNetwork.Everyplay:
					ProtoWriter.WriteInt32(6, writer);
					break;
				case AdNetwork.Applifier:
					ProtoWriter.WriteInt32(7, writer);
					break;
				case AdNetwork.Tapjoy:
					ProtoWriter.WriteInt32(8, writer);
					break;
				default:
					ProtoWriter.ThrowEnumException(writer, adNetwork3);
					break;
				}
			}
		}
	}
}
