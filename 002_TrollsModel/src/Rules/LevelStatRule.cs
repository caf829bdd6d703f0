using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelStatRule : INamedRule, ILocalizedName, IIconName {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string NameLocalizationKey { get; set; }

		[ProtoMember(3)] public string IconName { get; set; }

		[ProtoMember(6)] public float OldValue;

		[ProtoMember(7)] public float Value;

		/// <summary>
		/// As in UpgradeValue: only a rise to a positive value shows its delta.
		/// </summary>
		public bool ShowDelta {
			get { return Value - OldValue > 0 && Value > 0; }
		}
	}
}
