using System;

namespace TrollsModel.Rules
{
		/// <summary>
		/// Defines if a unit has been frozen or not.
		/// </summary>
		[Flags]
		public enum StatusEffectMask
		{
				/// <summary>Is not frozen.</summary>
				None = 0,
				/// <summary>Is frozen.</summary>
				Freeze = 1 << 0,
				/// <summary>Has shield.</summary>
				Shield = 1 << 1,
				/// <summary>Is vulnerable.</summary>
				Vulnerable = 1 << 2,
				/// <summary>Has active debuff.</summary>
				DebuffDEPRECATED = 1 << 3,
				/// <summary>Has active poison.</summary>
				PoisonDEPRECATED = 1 << 4,
				/// <summary>Is struck by lightning.</summary>
				LightningStroke = 1 << 5,
				/// <summary>Is stunned.</summary>
				Stun = 1 << 6,
				/// <summary>Is buff immune.</summary>
				BuffImmune = 1 << 7,
				/// <summary>Is untargetable.</summary>
				Untargetable = 1 << 8,
				/// <summary>Is invisible.</summary>
				Invisible = 1 << 9,
				Curse = 1 << 10,
				Frozen = Freeze,
				Shielded = Shield,
				Shock = LightningStroke,
				Paralyzed = Stun,
				Untouchable = BuffImmune,
		}
}
