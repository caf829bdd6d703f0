namespace TrollsModel.TutorialRules
{
		public enum ActionId
		{
				/// <summary>
				/// Back is zero and the default. Add new actions only at the end so existing
				/// numbers stay unchanged.
				/// </summary>
				Back,
				Close,
				Collect,
				CollectAchievement,
				CollectCurrency,
				CollectUpgrade,
				HurryUpgrade,
				Open,
				OpenAchievements,
				OpenCampaign,
				OpenInfo,
				OpenReminder,
				OpenShop,
				OpenSpells,
				OpenUltimates,
				OpenUnits,
				OpenUpgrades,
				OpenVillage,
				PlayStage,
				Select,
				SelectBuilding,
				SelectCampaign,
				SelectStage,
				Start,
				StartUpgrade,
				Guide,
				PlayMovie,
		}
}
