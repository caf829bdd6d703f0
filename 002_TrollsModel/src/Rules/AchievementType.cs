namespace TrollsModel.Rules
{
		/// <summary>
		/// Special is zero and the default. Add new kinds only at the end so stored numbers keep
		/// their meaning.
		/// </summary>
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
		}
}
