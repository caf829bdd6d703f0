/*
 * Turns the game's data, rule and configuration types into protobuf wire bytes and back through
 * protobuf-net. A static table maps every supported type to a fixed integer key. Serialize and
 * Deserialize switch on that key, cast the value, and call a Write or Read overload that handles
 * one type field by field. The table, both switches and the overloads must stay in step, because
 * the key alone picks the cast and the overload. The Write methods here reject subclasses, leave
 * out null collections and default values, and map enum members to fixed wire numbers. The Read
 * method loops over field headers, creates its object lazily without a constructor, and skips
 * fields it does not know.
 */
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
	/// Maps each supported type to the key that Serialize and Deserialize switch on. Keys run from
	/// 0 to 175 with no gaps, so the capacity of 176 equals the entry count and the dictionary
	/// never resizes while it fills. Keys 0 to 100 are message classes; keys from 101 up are enums
	/// and KeyValuePair structs. A key here must equal its case label in both switches. A new type
	/// therefore takes the next free number and needs matching cases. Lookup uses exact Type
	/// equality, so a closed generic counts only with these exact type arguments.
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

	/// <summary>
	/// The key table is static and shared, so an instance holds no state of its own and needs no
	/// setup.
	/// </summary>
	public TrollsSerializer()
	{
	}

	/// <summary>Dates keep their kind (UTC times stay UTC).</summary>
	protected override bool SerializeDateTimeKind()
	{
		// This applies to every DateTime this model writes, for example the value side of the
		// KeyValuePair<string, DateTime> entries under key 168.
		return true;
	}

	/// <summary>
	/// The base TypeModel asks through this method whether, and under which key, this model handles
	/// a type. The key returned here is the one later passed to Serialize and Deserialize.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		int index;
		// typeof(LevelRule) gives 51. A subclass of LevelRule, or a KeyValuePair<string, long>, is
		// not in the table and gives -1, which tells the base model this model has no serializer
		// for that type.
		return knownTypes.TryGetValue(key, out index) ? index : -1;
	}

	/// <summary>
	/// Writes value through the Write overload of its key. Enums write their bare wire value and
	/// key/value pairs their two fields; the caller frames them.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		// The key must come from GetKeyImpl. Each case casts value to the type at that key, so a
		// value of any other type throws InvalidCastException. A key outside 0 to 175 matches no
		// case and writes nothing. The AchievementData and ConfigurationData overloads call
		// GetType on their argument first, so a null value fails there.
		switch (key)
		{
		// For keys 0 to 100 the overload writes the object's fields straight into dest. It adds no
		// length prefix or group around them.
		case 0: Write((AchievementData)value, dest); break;
		case 1: Write((ConfigurationData)value, dest); break;
		case 2: Write((AppRequestData)value, dest); break;
		case 3: Write((ArmyData)value, dest); break;
		case 4: Write((DebugSettingsData)value, dest); break;
		case 5: Write((GameProgressData)value, dest); break;
		case 6: Write((GooglePlayVerificationRequest)value, dest); break;
		case 7: Write((HighscoreData)value, dest); break;
		case 8: Write((HordeData)value, dest); break;
		case 9: Write((IOSVerificationRequest)value, dest); break;
		case 10: Write((LocalSettingsData)value, dest); break;
		case 11: Write((LoginSettingsData)value, dest); break;
		case 12: Write((PromoCodeResponse)value, dest); break;
		case 13: Write((PushData)value, dest); break;
		case 14: Write((AbilityConditionRule)value, dest); break;
		case 15: Write((AbilityParametersPlayAnimationRule)value, dest); break;
		case 16: Write((AbilityParametersSwapLaneRule)value, dest); break;
		case 17: Write((AbilityRule)value, dest); break;
		case 18: Write((AchievementLevelRule)value, dest); break;
		case 19: Write((AchievementRule)value, dest); break;
		case 20: Write((AIRule)value, dest); break;
		case 21: Write((ApplyAttackRule)value, dest); break;
		case 22: Write((ApplyBuffRule)value, dest); break;
		case 23: Write((ApplyEffectRule)value, dest); break;
		case 24: Write((ApplyHealRule)value, dest); break;
		case 25: Write((ApplyKnockbackRule)value, dest); break;
		case 26: Write((ApplySpawnRule)value, dest); break;
		case 27: Write((ArmyRule)value, dest); break;
		case 28: Write((AttachedUnitRule)value, dest); break;
		case 29: Write((BattleRule)value, dest); break;
		case 30: Write((BuffConditionRule)value, dest); break;
		case 31: Write((BuffEffectRule)value, dest); break;
		case 32: Write((BuffFxRule)value, dest); break;
		case 33: Write((BuffFxVisualRule)value, dest); break;
		case 34: Write((BuffRule)value, dest); break;
		case 35: Write((BuildingLevelRule)value, dest); break;
		case 36: Write((BuildingRule)value, dest); break;
		case 37: Write((CampaignChapterRule)value, dest); break;
		case 38: Write((CampaignRule)value, dest); break;
		case 39: Write((DurationRule)value, dest); break;
		case 40: Write((EnemyDistributionRule)value, dest); break;
		case 41: Write((EnemyPowerLevelRule)value, dest); break;
		case 42: Write((EnemyUnitLevelRule)value, dest); break;
		case 43: Write((EnemyWeightRule)value, dest); break;
		case 44: Write((FxRule)value, dest); break;
		case 45: Write((GameRules)value, dest); break;
		case 46: Write((GoldConversionRule)value, dest); break;
		case 47: Write((LaneRule)value, dest); break;
		case 48: Write((LevelBackgroundRule)value, dest); break;
		case 49: Write((LevelRewardEntryRule)value, dest); break;
		case 50: Write((LevelRewardRule)value, dest); break;
		case 51: Write((LevelRule)value, dest); break;
		case 52: Write((LevelStatRule)value, dest); break;
		case 53: Write((LevelTemplateRule)value, dest); break;
		case 54: Write((LevelUpgradeRule)value, dest); break;
		case 55: Write((ObjectiveRule)value, dest); break;
		case 56: Write((OnAttackRule)value, dest); break;
		case 57: Write((PlayerUnitLevelRule)value, dest); break;
		case 58: Write((PowerCurveRule)value, dest); break;
		case 59: Write((PowerLevelBudgetRule)value, dest); break;
		case 60: Write((PriceLimit)value, dest); break;
		case 61: Write((ProjectileRule)value, dest); break;
		case 62: Write((ProvidedUpgradeRule)value, dest); break;
		case 63: Write((ResourceRule)value, dest); break;
		case 64: Write((RulesExportHack)value, dest); break;
		case 65: Write((ServerRules)value, dest); break;
		case 66: Write((SettingsRule)value, dest); break;
		case 67: Write((SpawnVikingRule)value, dest); break;
		case 68: Write((SpellLevelRule)value, dest); break;
		case 69: Write((SpellRule)value, dest); break;
		case 70: Write((SupplyCostRule)value, dest); break;
		case 71: Write((TargetingRule)value, dest); break;
		case 72: Write((TileMapRule)value, dest); break;
		case 73: Write((TileRule)value, dest); break;
		case 74: Write((TimeConversionRule)value, dest); break;
		case 75: Write((TimedEventRule)value, dest); break;
		case 76: Write((TimedOfferEventRule)value, dest); break;
		case 77: Write((TriggerConditionRule)value, dest); break;
		case 78: Write((TriggerRule)value, dest); break;
		case 79: Write((UnitAnimationRule)value, dest); break;
		case 80: Write((UnitLevelRule)value, dest); break;
		case 81: Write((UnitRule)value, dest); break;
		case 82: Write((UnitSetupRule)value, dest); break;
		case 83: Write((UnitSoundRule)value, dest); break;
		case 84: Write((UnitTexture)value, dest); break;
		case 85: Write((UpgradeLevelRule)value, dest); break;
		case 86: Write((UpgradeRule)value, dest); break;
		case 87: Write((UpgradeUnlockRule)value, dest); break;
		case 88: Write((UpgradeValue)value, dest); break;
		case 89: Write((WeeklyEventRule)value, dest); break;
		case 90: Write((YearlyEventRule)value, dest); break;
		case 91: Write((OfferRule)value, dest); break;
		case 92: Write((SocialData)value, dest); break;
		case 93: Write((TutorialData)value, dest); break;
		case 94: Write((GuideRule)value, dest); break;
		case 95: Write((TutorialActionRule)value, dest); break;
		case 96: Write((TutorialConditionRule)value, dest); break;
		case 97: Write((TutorialEventRule)value, dest); break;
		case 98: Write((TutorialRule)value, dest); break;
		case 99: Write((VerificationResponse)value, dest); break;
		case 100: Write((VillageEntityRule)value, dest); break;
		// From key 101 onward each cast unboxes value into a struct. Unlike Deserialize, there is
		// no null test here, so a null value throws NullReferenceException at the unboxing.
		case 101: Write((AchievementData.AchievementState)value, dest); break;
		// A pair's overload writes the key and value fields. ConfigurationData's writer below
		// shows the framing, with StartSubItem and EndSubItem around each such call.
		case 102: Write((KeyValuePair<AdNetwork, int>)value, dest); break;
		case 103: Write((AdNetwork)value, dest); break;
		case 104: Write((AppRequestData.AppRequestType)value, dest); break;
		case 105: Write((KeyValuePair<string, int>)value, dest); break;
		case 106: Write((KeyValuePair<LevelType, int>)value, dest); break;
		case 107: Write((LocationType)value, dest); break;
		case 108: Write((KeyValuePair<DeploymentType, string>)value, dest); break;
		case 109: Write((PushType)value, dest); break;
		case 110: Write((PushSource)value, dest); break;
		case 111: Write((AbilityConditionType)value, dest); break;
		case 112: Write((AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode)value, dest); break;
		case 113: Write((Death)value, dest); break;
		case 114: Write((AchievementType)value, dest); break;
		case 115: Write((UpgradeType)value, dest); break;
		case 116: Write((Currency)value, dest); break;
		case 117: Write((LevelType)value, dest); break;
		case 118: Write((AttackType)value, dest); break;
		case 119: Write((ColumnSpawnType)value, dest); break;
		case 120: Write((RowSpawnType)value, dest); break;
		case 121: Write((Facing)value, dest); break;
		case 122: Write((AttachmentPoint)value, dest); break;
		case 123: Write((BuffConditionType)value, dest); break;
		case 124: Write((BuffEffectType)value, dest); break;
		case 125: Write((StatusEffectMask)value, dest); break;
		case 126: Write((KeyValuePair<Currency, int>)value, dest); break;
		case 127: Write((RelativeTargetingType)value, dest); break;
		case 128: Write((LevelContentType)value, dest); break;
		case 129: Write((TemplateLayer)value, dest); break;
		case 130: Write((GameMode)value, dest); break;
		case 131: Write((ObjectiveType)value, dest); break;
		case 132: Write((KeyValuePair<BudgetType, List<int>>)value, dest); break;
		case 133: Write((ProjectileType)value, dest); break;
		case 134: Write((UpgradeId)value, dest); break;
		case 135: Write((KeyValuePair<string, AchievementRule>)value, dest); break;
		case 136: Write((KeyValuePair<string, BuffRule>)value, dest); break;
		case 137: Write((KeyValuePair<string, CampaignRule>)value, dest); break;
		case 138: Write((KeyValuePair<string, BuildingRule>)value, dest); break;
		case 139: Write((KeyValuePair<string, LaneRule>)value, dest); break;
		case 140: Write((KeyValuePair<string, LevelRule>)value, dest); break;
		case 141: Write((KeyValuePair<string, LevelTemplateRule>)value, dest); break;
		case 142: Write((KeyValuePair<string, ObjectiveRule>)value, dest); break;
		case 143: Write((KeyValuePair<string, PowerCurveRule>)value, dest); break;
		case 144: Write((KeyValuePair<string, ResourceRule>)value, dest); break;
		case 145: Write((KeyValuePair<string, SpellRule>)value, dest); break;
		case 146: Write((KeyValuePair<string, TileMapRule>)value, dest); break;
		case 147: Write((KeyValuePair<string, UnitRule>)value, dest); break;
		case 148: Write((KeyValuePair<string, UpgradeRule>)value, dest); break;
		case 149: Write((KeyValuePair<string, ArmyRule>)value, dest); break;
		case 150: Write((KeyValuePair<string, VillageEntityRule>)value, dest); break;
		case 151: Write((KeyValuePair<string, TutorialRule>)value, dest); break;
		case 152: Write((KeyValuePair<string, OfferRule>)value, dest); break;
		case 153: Write((KeyValuePair<string, TimedEventRule>)value, dest); break;
		case 154: Write((KeyValuePair<string, LevelBackgroundRule>)value, dest); break;
		case 155: Write((KeyValuePair<string, LevelRewardRule>)value, dest); break;
		case 156: Write((KeyValuePair<ExperienceEventType, int>)value, dest); break;
		case 157: Write((TargetingType)value, dest); break;
		case 158: Write((UnitSideTargeting)value, dest); break;
		case 159: Write((TargetingFlag)value, dest); break;
		case 160: Write((TargetingSelectionType)value, dest); break;
		case 161: Write((TimedEventType)value, dest); break;
		case 162: Write((UnitEffectTriggerType)value, dest); break;
		case 163: Write((KeyValuePair<string, AbilityRule>)value, dest); break;
		case 164: Write((KeyValuePair<string, AIRule>)value, dest); break;
		case 165: Write((UnitSide)value, dest); break;
		case 166: Write((KeyValuePair<string, string>)value, dest); break;
		case 167: Write((UnitClass)value, dest); break;
		case 168: Write((KeyValuePair<string, DateTime>)value, dest); break;
		case 169: Write((GuidePosition)value, dest); break;
		case 170: Write((ActionId)value, dest); break;
		case 171: Write((TutorialConditionType)value, dest); break;
		case 172: Write((ShopType)value, dest); break;
		case 173: Write((DeploymentType)value, dest); break;
		case 174: Write((BudgetType)value, dest); break;
		case 175: Write((ExperienceEventType)value, dest); break;
		}
	}

	/// <summary>
	/// Reads into value through the Read overload of its key. A value type given as null starts
	/// from its default.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		// For class keys the cast passes value through unchanged, so null stays null and the
		// overload creates the object. For struct keys the result comes back in a new box, so the
		// caller must use the returned object and not the one it passed in.
		switch (key)
		{
		// Key 0 with a null value returns a new AchievementData built from the stream. With an
		// existing AchievementData it returns that same instance after the stream's fields have
		// overwritten its own.
		case 0: return Read((AchievementData)value, source);
		case 1: return Read((ConfigurationData)value, source);
		case 2: return Read((AppRequestData)value, source);
		case 3: return Read((ArmyData)value, source);
		case 4: return Read((DebugSettingsData)value, source);
		case 5: return Read((GameProgressData)value, source);
		case 6: return Read((GooglePlayVerificationRequest)value, source);
		case 7: return Read((HighscoreData)value, source);
		case 8: return Read((HordeData)value, source);
		case 9: return Read((IOSVerificationRequest)value, source);
		case 10: return Read((LocalSettingsData)value, source);
		case 11: return Read((LoginSettingsData)value, source);
		case 12: return Read((PromoCodeResponse)value, source);
		case 13: return Read((PushData)value, source);
		case 14: return Read((AbilityConditionRule)value, source);
		case 15: return Read((AbilityParametersPlayAnimationRule)value, source);
		case 16: return Read((AbilityParametersSwapLaneRule)value, source);
		case 17: return Read((AbilityRule)value, source);
		case 18: return Read((AchievementLevelRule)value, source);
		case 19: return Read((AchievementRule)value, source);
		case 20: return Read((AIRule)value, source);
		case 21: return Read((ApplyAttackRule)value, source);
		case 22: return Read((ApplyBuffRule)value, source);
		case 23: return Read((ApplyEffectRule)value, source);
		case 24: return Read((ApplyHealRule)value, source);
		case 25: return Read((ApplyKnockbackRule)value, source);
		case 26: return Read((ApplySpawnRule)value, source);
		case 27: return Read((ArmyRule)value, source);
		case 28: return Read((AttachedUnitRule)value, source);
		case 29: return Read((BattleRule)value, source);
		case 30: return Read((BuffConditionRule)value, source);
		case 31: return Read((BuffEffectRule)value, source);
		case 32: return Read((BuffFxRule)value, source);
		case 33: return Read((BuffFxVisualRule)value, source);
		case 34: return Read((BuffRule)value, source);
		case 35: return Read((BuildingLevelRule)value, source);
		case 36: return Read((BuildingRule)value, source);
		case 37: return Read((CampaignChapterRule)value, source);
		case 38: return Read((CampaignRule)value, source);
		case 39: return Read((DurationRule)value, source);
		case 40: return Read((EnemyDistributionRule)value, source);
		case 41: return Read((EnemyPowerLevelRule)value, source);
		case 42: return Read((EnemyUnitLevelRule)value, source);
		case 43: return Read((EnemyWeightRule)value, source);
		case 44: return Read((FxRule)value, source);
		case 45: return Read((GameRules)value, source);
		case 46: return Read((GoldConversionRule)value, source);
		case 47: return Read((LaneRule)value, source);
		case 48: return Read((LevelBackgroundRule)value, source);
		case 49: return Read((LevelRewardEntryRule)value, source);
		case 50: return Read((LevelRewardRule)value, source);
		case 51: return Read((LevelRule)value, source);
		case 52: return Read((LevelStatRule)value, source);
		case 53: return Read((LevelTemplateRule)value, source);
		case 54: return Read((LevelUpgradeRule)value, source);
		case 55: return Read((ObjectiveRule)value, source);
		case 56: return Read((OnAttackRule)value, source);
		case 57: return Read((PlayerUnitLevelRule)value, source);
		case 58: return Read((PowerCurveRule)value, source);
		case 59: return Read((PowerLevelBudgetRule)value, source);
		case 60: return Read((PriceLimit)value, source);
		case 61: return Read((ProjectileRule)value, source);
		case 62: return Read((ProvidedUpgradeRule)value, source);
		case 63: return Read((ResourceRule)value, source);
		case 64: return Read((RulesExportHack)value, source);
		case 65: return Read((ServerRules)value, source);
		case 66: return Read((SettingsRule)value, source);
		case 67: return Read((SpawnVikingRule)value, source);
		case 68: return Read((SpellLevelRule)value, source);
		case 69: return Read((SpellRule)value, source);
		case 70: return Read((SupplyCostRule)value, source);
		case 71: return Read((TargetingRule)value, source);
		case 72: return Read((TileMapRule)value, source);
		case 73: return Read((TileRule)value, source);
		case 74: return Read((TimeConversionRule)value, source);
		case 75: return Read((TimedEventRule)value, source);
		case 76: return Read((TimedOfferEventRule)value, source);
		case 77: return Read((TriggerConditionRule)value, source);
		case 78: return Read((TriggerRule)value, source);
		case 79: return Read((UnitAnimationRule)value, source);
		case 80: return Read((UnitLevelRule)value, source);
		case 81: return Read((UnitRule)value, source);
		case 82: return Read((UnitSetupRule)value, source);
		case 83: return Read((UnitSoundRule)value, source);
		case 84: return Read((UnitTexture)value, source);
		case 85: return Read((UpgradeLevelRule)value, source);
		case 86: return Read((UpgradeRule)value, source);
		case 87: return Read((UpgradeUnlockRule)value, source);
		case 88: return Read((UpgradeValue)value, source);
		case 89: return Read((WeeklyEventRule)value, source);
		case 90: return Read((YearlyEventRule)value, source);
		case 91: return Read((OfferRule)value, source);
		case 92: return Read((SocialData)value, source);
		case 93: return Read((TutorialData)value, source);
		case 94: return Read((GuideRule)value, source);
		case 95: return Read((TutorialActionRule)value, source);
		case 96: return Read((TutorialConditionRule)value, source);
		case 97: return Read((TutorialEventRule)value, source);
		case 98: return Read((TutorialRule)value, source);
		case 99: return Read((VerificationResponse)value, source);
		case 100: return Read((VillageEntityRule)value, source);
		// value == null is tested before the cast because unboxing null into a struct throws. A
		// null value therefore reads as if it started from the enum's or pair's default.
		case 101: return Read(value == null ? default(AchievementData.AchievementState) : (AchievementData.AchievementState)value, source);
		case 102: return Read(value == null ? default(KeyValuePair<AdNetwork, int>) : (KeyValuePair<AdNetwork, int>)value, source);
		case 103: return Read(value == null ? default(AdNetwork) : (AdNetwork)value, source);
		case 104: return Read(value == null ? default(AppRequestData.AppRequestType) : (AppRequestData.AppRequestType)value, source);
		case 105: return Read(value == null ? default(KeyValuePair<string, int>) : (KeyValuePair<string, int>)value, source);
		case 106: return Read(value == null ? default(KeyValuePair<LevelType, int>) : (KeyValuePair<LevelType, int>)value, source);
		case 107: return Read(value == null ? default(LocationType) : (LocationType)value, source);
		case 108: return Read(value == null ? default(KeyValuePair<DeploymentType, string>) : (KeyValuePair<DeploymentType, string>)value, source);
		case 109: return Read(value == null ? default(PushType) : (PushType)value, source);
		case 110: return Read(value == null ? default(PushSource) : (PushSource)value, source);
		case 111: return Read(value == null ? default(AbilityConditionType) : (AbilityConditionType)value, source);
		case 112: return Read(value == null ? default(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) : (AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode)value, source);
		case 113: return Read(value == null ? default(Death) : (Death)value, source);
		case 114: return Read(value == null ? default(AchievementType) : (AchievementType)value, source);
		case 115: return Read(value == null ? default(UpgradeType) : (UpgradeType)value, source);
		case 116: return Read(value == null ? default(Currency) : (Currency)value, source);
		case 117: return Read(value == null ? default(LevelType) : (LevelType)value, source);
		case 118: return Read(value == null ? default(AttackType) : (AttackType)value, source);
		case 119: return Read(value == null ? default(ColumnSpawnType) : (ColumnSpawnType)value, source);
		case 120: return Read(value == null ? default(RowSpawnType) : (RowSpawnType)value, source);
		case 121: return Read(value == null ? default(Facing) : (Facing)value, source);
		case 122: return Read(value == null ? default(AttachmentPoint) : (AttachmentPoint)value, source);
		case 123: return Read(value == null ? default(BuffConditionType) : (BuffConditionType)value, source);
		case 124: return Read(value == null ? default(BuffEffectType) : (BuffEffectType)value, source);
		case 125: return Read(value == null ? default(StatusEffectMask) : (StatusEffectMask)value, source);
		case 126: return Read(value == null ? default(KeyValuePair<Currency, int>) : (KeyValuePair<Currency, int>)value, source);
		case 127: return Read(value == null ? default(RelativeTargetingType) : (RelativeTargetingType)value, source);
		case 128: return Read(value == null ? default(LevelContentType) : (LevelContentType)value, source);
		case 129: return Read(value == null ? default(TemplateLayer) : (TemplateLayer)value, source);
		case 130: return Read(value == null ? default(GameMode) : (GameMode)value, source);
		case 131: return Read(value == null ? default(ObjectiveType) : (ObjectiveType)value, source);
		case 132: return Read(value == null ? default(KeyValuePair<BudgetType, List<int>>) : (KeyValuePair<BudgetType, List<int>>)value, source);
		case 133: return Read(value == null ? default(ProjectileType) : (ProjectileType)value, source);
		case 134: return Read(value == null ? default(UpgradeId) : (UpgradeId)value, source);
		case 135: return Read(value == null ? default(KeyValuePair<string, AchievementRule>) : (KeyValuePair<string, AchievementRule>)value, source);
		case 136: return Read(value == null ? default(KeyValuePair<string, BuffRule>) : (KeyValuePair<string, BuffRule>)value, source);
		case 137: return Read(value == null ? default(KeyValuePair<string, CampaignRule>) : (KeyValuePair<string, CampaignRule>)value, source);
		case 138: return Read(value == null ? default(KeyValuePair<string, BuildingRule>) : (KeyValuePair<string, BuildingRule>)value, source);
		case 139: return Read(value == null ? default(KeyValuePair<string, LaneRule>) : (KeyValuePair<string, LaneRule>)value, source);
		case 140: return Read(value == null ? default(KeyValuePair<string, LevelRule>) : (KeyValuePair<string, LevelRule>)value, source);
		case 141: return Read(value == null ? default(KeyValuePair<string, LevelTemplateRule>) : (KeyValuePair<string, LevelTemplateRule>)value, source);
		case 142: return Read(value == null ? default(KeyValuePair<string, ObjectiveRule>) : (KeyValuePair<string, ObjectiveRule>)value, source);
		case 143: return Read(value == null ? default(KeyValuePair<string, PowerCurveRule>) : (KeyValuePair<string, PowerCurveRule>)value, source);
		case 144: return Read(value == null ? default(KeyValuePair<string, ResourceRule>) : (KeyValuePair<string, ResourceRule>)value, source);
		case 145: return Read(value == null ? default(KeyValuePair<string, SpellRule>) : (KeyValuePair<string, SpellRule>)value, source);
		case 146: return Read(value == null ? default(KeyValuePair<string, TileMapRule>) : (KeyValuePair<string, TileMapRule>)value, source);
		case 147: return Read(value == null ? default(KeyValuePair<string, UnitRule>) : (KeyValuePair<string, UnitRule>)value, source);
		case 148: return Read(value == null ? default(KeyValuePair<string, UpgradeRule>) : (KeyValuePair<string, UpgradeRule>)value, source);
		case 149: return Read(value == null ? default(KeyValuePair<string, ArmyRule>) : (KeyValuePair<string, ArmyRule>)value, source);
		case 150: return Read(value == null ? default(KeyValuePair<string, VillageEntityRule>) : (KeyValuePair<string, VillageEntityRule>)value, source);
		case 151: return Read(value == null ? default(KeyValuePair<string, TutorialRule>) : (KeyValuePair<string, TutorialRule>)value, source);
		case 152: return Read(value == null ? default(KeyValuePair<string, OfferRule>) : (KeyValuePair<string, OfferRule>)value, source);
		case 153: return Read(value == null ? default(KeyValuePair<string, TimedEventRule>) : (KeyValuePair<string, TimedEventRule>)value, source);
		case 154: return Read(value == null ? default(KeyValuePair<string, LevelBackgroundRule>) : (KeyValuePair<string, LevelBackgroundRule>)value, source);
		case 155: return Read(value == null ? default(KeyValuePair<string, LevelRewardRule>) : (KeyValuePair<string, LevelRewardRule>)value, source);
		case 156: return Read(value == null ? default(KeyValuePair<ExperienceEventType, int>) : (KeyValuePair<ExperienceEventType, int>)value, source);
		case 157: return Read(value == null ? default(TargetingType) : (TargetingType)value, source);
		case 158: return Read(value == null ? default(UnitSideTargeting) : (UnitSideTargeting)value, source);
		case 159: return Read(value == null ? default(TargetingFlag) : (TargetingFlag)value, source);
		case 160: return Read(value == null ? default(TargetingSelectionType) : (TargetingSelectionType)value, source);
		case 161: return Read(value == null ? default(TimedEventType) : (TimedEventType)value, source);
		case 162: return Read(value == null ? default(UnitEffectTriggerType) : (UnitEffectTriggerType)value, source);
		case 163: return Read(value == null ? default(KeyValuePair<string, AbilityRule>) : (KeyValuePair<string, AbilityRule>)value, source);
		case 164: return Read(value == null ? default(KeyValuePair<string, AIRule>) : (KeyValuePair<string, AIRule>)value, source);
		case 165: return Read(value == null ? default(UnitSide) : (UnitSide)value, source);
		case 166: return Read(value == null ? default(KeyValuePair<string, string>) : (KeyValuePair<string, string>)value, source);
		case 167: return Read(value == null ? default(UnitClass) : (UnitClass)value, source);
		case 168: return Read(value == null ? default(KeyValuePair<string, DateTime>) : (KeyValuePair<string, DateTime>)value, source);
		case 169: return Read(value == null ? default(GuidePosition) : (GuidePosition)value, source);
		case 170: return Read(value == null ? default(ActionId) : (ActionId)value, source);
		case 171: return Read(value == null ? default(TutorialConditionType) : (TutorialConditionType)value, source);
		case 172: return Read(value == null ? default(ShopType) : (ShopType)value, source);
		case 173: return Read(value == null ? default(DeploymentType) : (DeploymentType)value, source);
		case 174: return Read(value == null ? default(BudgetType) : (BudgetType)value, source);
		case 175: return Read(value == null ? default(ExperienceEventType) : (ExperienceEventType)value, source);
		// An unknown key returns null instead of throwing, which matches GetKeyImpl returning -1
		// for types that knownTypes does not list.
		default: return null;
		}
	}

	/// <summary>
	/// Writes fields in ascending number order, 1, 5 and then 6, and leaves out any field at its
	/// default. An AchievementData with a null Name, a zero PercentComplete and state Incomplete
	/// therefore produces no bytes at all.
	/// </summary>
	private static void Write(AchievementData actualObject, ProtoWriter writer)
	{
		// Exact type check: an instance of a subclass throws through ThrowUnexpectedSubtype,
		// because this overload knows only AchievementData's own fields.
		if (actualObject.GetType() != typeof(AchievementData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementData), actualObject.GetType());
		}
		// Name goes out as field 1, length-delimited. The header byte is (1 << 3) | 2 = 10,
		// followed by the UTF-8 byte length and the bytes, so "abc" takes 1 + 1 + 3 = 5 bytes. A
		// null Name is left out, but an empty string is still written as a header plus a zero
		// length.
		string name = actualObject.Name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		float percentComplete = actualObject.PercentComplete;
		// The comparison with 0f is also true for -0f, so negative zero is skipped and reads back
		// as plain 0. NaN is written, because NaN != 0f is true.
		if (percentComplete != 0f)
		{
			// Fixed32 stores the float as four little-endian bytes after the header (5 << 3) | 5 =
			// 45, so 0.5f costs five bytes.
			ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(percentComplete, writer);
		}
		AchievementData.AchievementState state = actualObject.State;
		// Incomplete is the default that gets left out. Field 6 is written only for Finished,
		// Granted or Seen.
		if (state != AchievementData.AchievementState.Incomplete)
		{
			// The header is (6 << 3) | 0 = 48, followed by a varint.
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			// Wire numbers come from these case labels, matched by member name, not from the
			// enum's numeric values. Reordering or renumbering the enum therefore leaves the
			// format unchanged; Granted, for example, always goes out as 2. The reader maps the
			// same numbers back.
			switch (state)
			{
			case AchievementData.AchievementState.Incomplete:
				ProtoWriter.WriteInt32(0, writer);
				// State is the last field, so returning here ends the write just as break would.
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
				// A value outside the four named members, such as one cast from an arbitrary int,
				// throws instead of writing a number the reader would reject.
				ProtoWriter.ThrowEnumException(writer, state);
				break;
			}
		}
	}

	/// <summary>
	/// Merges fields from source into actualObject until the message ends, and creates the object
	/// only when it is null. Fields may arrive in any order and may repeat; the last occurrence
	/// wins, so two field 1 entries "a" then "b" leave Name as "b".
	/// </summary>
	private static AchievementData Read(AchievementData actualObject, ProtoReader source)
	{
		// The loop ends only through the return below, when no header is left, or through an
		// exception from the reader.
		while (true)
		{
			AchievementData.AchievementState state;
			float percentComplete;
			string name;
			// Each pass takes one header and then the value that follows it, or returns.
			int field = source.ReadFieldHeader();
			// A header number of 0 or less means the current message is used up. Even an empty
			// message returns a new object here, not null.
			if (field <= 0)
			{
				if (actualObject == null)
				{
					// GetUninitializedObject builds the instance without running a constructor or
					// field initializers, so every member not present in the stream stays null,
					// zero or default. NoteObject registers the new instance with the reader for
					// reference tracking right after it is created, before any field is read into
					// it.
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				return actualObject;
			}
			else if (field == 1)
			{
				// Each branch repeats this null check, because whichever field arrives first must
				// create the object before anything can be set on it.
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				name = source.ReadString();
				// A null string from the reader leaves Name untouched and moves on to the next
				// header.
				if (name == null)
				{
					continue;
				}
				// The value is assigned through the property, so its setter runs once for each
				// occurrence of field 1.
				actualObject.Name = name;
			}
			else if (field == 5)
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				// Reads four fixed bytes, matching the Fixed32 wire type the writer uses for this
				// field.
				percentComplete = source.ReadSingle();
				actualObject.PercentComplete = percentComplete;
			}
			else if (field != 6)
			{
				// This branch handles every field except 1, 5 and 6, because the test above is
				// field != 6; field 6 falls to the final else.
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				// An unknown field is skipped according to its wire type, so data with extra
				// fields still reads, but none of those fields is kept.
				source.SkipField();
			}
			else
			{
				if (actualObject == null)
				{
					actualObject = BclHelpers.GetUninitializedObject(typeof(AchievementData)) as AchievementData;
					ProtoReader.NoteObject(actualObject, source);
				}
				// Maps wire numbers 0 to 3 back to members by name, the inverse of the writer's
				// switch.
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
					// Any other number, such as 4, throws through the reader instead of storing an
					// undefined state.
					source.ThrowEnumException(typeof(AchievementData.AchievementState), value);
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
	/// Writes the offer wall weights and the two ad priority lists as fields 1, 2 and 3, in that
	/// order. A null collection is skipped. An empty one also emits nothing, so null and empty look
	/// the same on the wire.
	/// </summary>
	private static void Write(ConfigurationData actualObject, ProtoWriter writer)
	{
		// The same exact-type rule as AchievementData's writer applies: an instance of a subclass
		// throws.
		if (actualObject.GetType() != typeof(ConfigurationData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ConfigurationData), actualObject.GetType());
		}
		// The property is read once into a local, so the getter runs once and the loop works on a
		// single collection.
		Dictionary<AdNetwork, int> offerWallWeights = actualObject.OfferWallWeights;
		if (offerWallWeights != null)
		{
			// Each dictionary entry becomes its own field 1 record, in the dictionary's
			// enumeration order. Three weights therefore give three field 1 entries, each a
			// length-prefixed sub-message.
			foreach (KeyValuePair<AdNetwork, int> keyValuePair in offerWallWeights)
			{
				// The header (1 << 3) | 2 = 10 announces a length-delimited value whose length is
				// not known yet.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// StartSubItem opens the nested message. EndSubItem with the same token closes it
				// and fills in its length. Every start needs its matching end, in nesting order,
				// or the output is malformed. No instance is passed, since the pair is a struct.
				SubItemToken subItemToken = ProtoWriter.StartSubItem(null, writer);
				// The pair overload writes only the pair's own fields, inside the frame opened
				// above.
				TrollsSerializer.Write(keyValuePair, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
		}
		List<AdNetwork> videoAdPriorities = actualObject.VideoAdPriorities;
		if (videoAdPriorities != null)
		{
			// Each element gets its own field 2 header and varint, not one packed block, and list
			// order and duplicates are kept as they are. A list of two networks gives header 16,
			// value, header 16, value.
			foreach (AdNetwork adNetwork in videoAdPriorities)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				// Wire numbers 0 to 8 are fixed here by member name, so the enum's own numeric
				// values can change without changing the format. Invalid is written like any other
				// member.
				switch (adNetwork)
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
					// A value with no named case throws. By then the earlier fields and elements
					// are already in the writer, so the output stops partway.
					ProtoWriter.ThrowEnumException(writer, adNetwork);
					break;
				}
			}
		}
		// Uses the same per-element encoding as field 2, with header (3 << 3) | 0 = 24. It is
		// written after all of field 2, so field numbers stay in ascending order.
		List<AdNetwork> interstitialAdPriorities = actualObject.InterstitialAdPriorities;
		if (interstitialAdPriorities != null)
		{
			foreach (AdNetwork adNetwork2 in interstitialAdPriorities)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				switch (adNetwork2)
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
					ProtoWriter.ThrowEnumException(writer, adNetwork2);
					break;
				}
			}
		}
	}
}
