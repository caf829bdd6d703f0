using ProtoBuf;

namespace TrollsModel
{
	/// <summary>
	/// Every field is false, 0 or null when the stream lacks it: SkipConstructor means no
	/// constructor or field initializer runs on load.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class DebugSettingsData {
		/// <summary>
		/// Tag numbers are what identify fields on the wire. Renumbering one misreads data that was
		/// already saved.
		/// </summary>
		[ProtoMember(1)] public bool SkipTutorials;

		[ProtoMember(2)] public bool DebugButtons;

		[ProtoMember(3)] public bool StatusBars;

		[ProtoMember(4)] public bool ReservedTiles;

		[ProtoMember(5)] public bool Collision;

		[ProtoMember(6)] public bool VillageBuildingInfo;

		[ProtoMember(7)] public bool AbilityBars;

		[ProtoMember(8)] public bool Targeting;

		[ProtoMember(9)] public bool GodMode;

		[ProtoMember(10)] public bool InfiniteMojo;

		[ProtoMember(11)] public bool FastRecharge;

		[ProtoMember(12)] public int OverrideVikingLevel;

		[ProtoMember(13)] public int OverrideTrollLevel;

		[ProtoMember(14)] public string ServerAddress;

		[ProtoMember(15)] public string GameCenterId;

		[ProtoMember(16)] public string PlayGamesId;
	}
}
