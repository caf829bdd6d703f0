using System;

namespace TrollsModel.Rules
{
		[Flags]
		public enum UpgradeType
		{
				/// <summary>
				/// None is zero. IsAnyUpgradeType treats a type of 0 as matching every
				/// entity.
				/// </summary>
				Unit = 1 << 0,
				Spell = 1 << 1,
				Building = 1 << 2,
				Ultimate = 1 << 3,
				None = 0,
				Troll = Unit,
				TrollInfo = Unit,
				SpellInfo = Spell,
				// The village entities that upgrade units and spells.
				Barrack = Unit,
				Summoner = Spell,
				DragonOffspring = 1 << 9,
				Magic = 1 << 10,
				Misc = 1 << 11,
				Entity = 1 << 12,
				HardCurrency = 1 << 13,
				TowerUpgrade = 1 << 14,
				Worker = 1 << 15,
		}
}
