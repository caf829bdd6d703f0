using System;

namespace TrollsModel.Rules
{
		[Flags]
		public enum UpgradeType
		{
				/// <summary>
				/// There is no zero member. IsAnyUpgradeType treats a type of 0 as matching every
				/// entity.
				/// </summary>
				Unit = 1 << 0,
				Spell = 1 << 1,
				Building = 1 << 2,
				Ultimate = 1 << 3,
		}
}
