using ProtoBuf;

namespace TrollsModel.Rules
{
	/// <summary>
	/// The single message of the GameRules file.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class GameRules : IRule {
		[ProtoMember(1)] public SettingsRule Settings;

		/// <summary>
		/// The settings hold only plain values, so nothing is derived here.
		/// </summary>
		public void PostProcessRules() {
		}
	}
}
