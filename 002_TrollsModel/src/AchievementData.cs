using ProtoBuf;

namespace TrollsModel
{
	/// <summary>
	/// The saved progress of one achievement.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class AchievementData
	{
		public enum AchievementState
		{
			Incomplete,
			Finished,
			Granted,
			Seen,
		}

		[ProtoMember(1)]
		public string Name;

		[ProtoMember(5)]
		public float PercentComplete;

		[ProtoMember(6)]
		public AchievementState State;
	}
}
