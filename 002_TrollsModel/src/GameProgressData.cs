using System;
using System.Collections.Generic;
using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel
{
	/// <summary>
	/// No constructor runs on load, so any list or dictionary that was empty when saved reads back
	/// as null, not empty.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class GameProgressData {
		[ProtoMember(1)] public List<string> LevelsCompleted;

		[ProtoMember(2)] public List<string> LevelsUnlocked;

		[ProtoMember(3)] public List<ArmyData> Armies;

		[ProtoMember(4)] public TutorialData Tutorial;

		[ProtoMember(5)] public Dictionary<string, int> VikingKillCounts;

		[ProtoMember(6)] public Dictionary<string, int> UnitPlaceCounts;

		[ProtoMember(7)] public Dictionary<string, int> SpellCastCounts;

		/// <summary>
		/// The LevelType keys are stored as their integer enum values. Reordering that enum changes
		/// which counts old saves map to.
		/// </summary>
		[ProtoMember(8)] public Dictionary<LevelType, int> LevelTypeWinCounts;

		[ProtoMember(9)] public List<LocationType> ViewedLocations;

		[ProtoMember(10)] public int Experience;

		[ProtoMember(11)] public string LastPlayedStageName;

		[ProtoMember(12)] public string LastPlayedCampaignName;

		[ProtoMember(13)] public DateTime UtcCreatedTime;

		[ProtoMember(14)] public DateTime UtcLastPremiumPurchaseTime;

		[ProtoMember(15)] public int InviteRewardsAcceptedCount;
	}
}
