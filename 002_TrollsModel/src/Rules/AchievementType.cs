/*
 * Names achievement categories; each member takes its number from its position, so Special is 0
 * and Currency_Gathered_Supply is 16.
 */
namespace TrollsModel.Rules
{
		public enum AchievementType
		{
				Special,
				UpgradeLevel,
				UpgradeTypeLevelCount,
				UpgradeCount,
				MaxUpgradeLevel,
				CurrencyGained,
				CurrencyGathered,
				CurrencyPurchased,
				LevelTypeWinCount,
				UnitTypePlaceCount,
				PlayerLevel,
				SpellTypeCastCount,
				CampaignChapterProgress,
				VikingKillCount,
				Currency_Gathered_Gems,
				Currency_Gathered_Gold,
				Currency_Gathered_Supply,
				/// <summary>
				/// These aliases share the numbers above, for example CampaignChapter_Completed is
				/// 12, so they add no new values and compare equal to their targets.
				/// </summary>
				CampaignChapter_Completed = CampaignChapterProgress,
				LevelType_CompleteCount = LevelTypeWinCount,
				Upgrade_MaxLevel = MaxUpgradeLevel,
				Player_Level = PlayerLevel,
				Upgrade_Level = UpgradeLevel,
				Upgrade_TypeLevels = UpgradeTypeLevelCount,
				Upgrade_TotalLevels = UpgradeCount,
				Unit_PlaceCount = UnitTypePlaceCount,
				Spell_TypeCastCount = SpellTypeCastCount,
		}
}
