namespace TrollsModel.TutorialRules
{
		public enum TutorialConditionType
		{
				/// <summary>
				/// Most conditions pair with a Not variant. HasUpgrade is zero, so an unset
				/// condition reads as HasUpgrade.
				/// </summary>
				HasUpgrade,
				NotHasUpgrade,
				IsUpgrading,
				NotIsUpgrading,
				IsUpgradeCollectable,
				NotIsUpgradeCollectable,
				HasPlayedStage,
				NotHasPlayedStage,
				HasPlayedMovie,
				NotHasPlayedMovie,
				AchievementCollectable,
				AchievementCollected,
				AnyMineFull,
				AnyUpgradeAvailable,
				AnyUpgradeCollectable,
				IsUpgradeSelected,
				NotIsUpgradeSelected,
				IsCampaignSelected,
				NotIsCampaignSelected,
				IsStageSelected,
				NotIsStageSelected,
				HasCurrency,
				NotHasCurrency,
				ViewedLocation,
				NotViewedLocation,
		}
}
