/*
 * Describes one tutorial condition. Type selects the check and decides which other members apply,
 * and ToString renders the condition as a short readable expression.
 */
using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class TutorialConditionRule 
	{
		/// <summary>
		/// As ToString reads them, upgrade checks use Upgrade and UpgradeLevel; stage, movie and
		/// campaign checks use their names; achievement checks add AchievementLevel; currency
		/// checks use Currency and Amount; and location checks use Location.
		/// </summary>
		[ProtoMember(1)]
		public TutorialConditionType Type;

		[ProtoMember(2)]
		public string Upgrade { get; set; }

		[ProtoMember(3)]
		public int UpgradeLevel { get; set; }

		[ProtoMember(4)]
		public string Stage { get; set; }

		[ProtoMember(5)]
		public string Movie { get; set; }

		[ProtoMember(6)]
		public string Achievement { get; set; }

		[ProtoMember(7)]
		public int AchievementLevel { get; set; }

		[ProtoMember(9)]
		public string Campaign { get; set; }

		[ProtoMember(10)]
		public int Amount { get; set; }

		[ProtoMember(11)]
		public Currency Currency { get; set; }

		[ProtoMember(12)]
		public LocationType Location { get; set; }

		public override string ToString() {
			switch (Type) {
			case TutorialConditionType.HasUpgrade:
				// The printed comparison is inclusive for HasUpgrade and strict for NotHasUpgrade,
				// so the pair splits the levels cleanly: Upgrade A with level 3 gives A.Level >= 3
				// and A.Level < 3.
				return Upgrade + ".Level >= " + UpgradeLevel;
			case TutorialConditionType.NotHasUpgrade:
				return Upgrade + ".Level < " + UpgradeLevel;
			case TutorialConditionType.HasPlayedStage:
				return Stage + ".Played";
			case TutorialConditionType.NotHasPlayedStage:
				return Stage + ".NotPlayed";
			case TutorialConditionType.HasPlayedMovie:
				return Movie + ".Played";
			case TutorialConditionType.NotHasPlayedMovie:
				return Movie + ".NotPlayed";
			case TutorialConditionType.IsUpgrading:
				return Upgrade + ".Upgrading";
			case TutorialConditionType.NotIsUpgrading:
				return Upgrade + ".NotUpgrading";
			case TutorialConditionType.IsUpgradeCollectable:
				return Upgrade + ".Collectable";
			case TutorialConditionType.AchievementCollectable:
				return Achievement + "(" + AchievementLevel + ").Collectable";
			case TutorialConditionType.AchievementCollected:
				return Achievement + "(" + AchievementLevel + ").Collected";
			case TutorialConditionType.AnyMineFull:
				// AnyMineFull prints Currency but not Amount, while HasCurrency and NotHasCurrency
				// print both, as in HasX(100) for a Currency named X.
				return "AnyMineFull(" + Currency + ")";
			case TutorialConditionType.AnyUpgradeAvailable:
				// These two checks name no entity, so they print fixed text.
				return "AnyUpgradeAvailable";
			case TutorialConditionType.AnyUpgradeCollectable:
				return "AnyUpgradeCollectable";
			case TutorialConditionType.IsUpgradeSelected:
				return Upgrade + ".Selected";
			case TutorialConditionType.NotIsUpgradeSelected:
				return Upgrade + ".NotSelected";
			case TutorialConditionType.IsCampaignSelected:
				return Campaign + ".Selected";
			case TutorialConditionType.NotIsCampaignSelected:
				return Campaign + ".NotSelected";
			case TutorialConditionType.IsStageSelected:
				return Stage + ".Selected";
			case TutorialConditionType.NotIsStageSelected:
				return Stage + ".NotSelected";
			case TutorialConditionType.NotIsUpgradeCollectable:
				return Upgrade + ".NotCollectable";
			case TutorialConditionType.HasCurrency:
				return "Has" + Currency + "(" + Amount + ")";
			case TutorialConditionType.NotHasCurrency:
				return "NotHas" + Currency + "(" + Amount + ")";
			case TutorialConditionType.ViewedLocation:
				return Location + ".Viewed";
			case TutorialConditionType.NotViewedLocation:
				return Location + ".NotViewed";
			default:
				// Any Type value without a case, including a value outside the enum, prints
				// INVALID instead of throwing.
				return "INVALID";
			}
		}
	}
}
