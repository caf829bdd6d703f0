using ProtoBuf;

namespace TrollsModel.Rules
{
		/// <summary>
		/// An absent MojoPerSecond or GoldPerSecond reads as 0, not 1, because the constructor is
		/// skipped.
		/// </summary>
		[ProtoContract(SkipConstructor = true)]
		public class PlayerUnitLevelRule
		{
				[ProtoMember(1)]
				public string ActiveAbility;
				[ProtoMember(5)]
				public bool Unsellable;
				/// <summary>An amount multiplied with the unit's mojo per second income.</summary>
				[ProtoMember(6)]
				public float MojoPerSecond;
				/// <summary>An amount multiplied with the unit's gold per second income.</summary>
				[ProtoMember(7)]
				public float GoldPerSecond;
		}
}
