using System;

namespace TrollsModel.Rules
{
		/// <summary>
		/// This defines the possible target selection types for use in <see cref="TargetingRule"/>.
		/// </summary>
		public enum TargetingSelectionType
		{
				/// <summary>Selects one unit to hit, either by movement (projectiles) or instantly at will.</summary>
				One,
				/// <summary>
				/// Selects all units that are at the origin, either by movement (projectiles) or instantly.
				/// </summary>
				All,
				/// <summary>Selects a random unit instantly.</summary>
				Random,
				/// <summary>Selects the unit who is nearest the effect's source, instantly.</summary>
				First,
				/// <summary>Selects all Units to the left.</summary>
				Left,
				/// <summary>Selects all Units to the right.</summary>
				Right,
				AllInRange,
				Back,
				Column,
				Front,
				LeftMost,
				RightMost,
				LivingTroll,
				RandomNoDuplicates,
				Leftmost = LeftMost,
		}
}
