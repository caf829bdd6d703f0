using System;

namespace TrollsModel.Rules
{
		/// <summary>
		/// There is no zero member, so an empty mask has no named value. X and Y are the row and column highlights.
		/// </summary>
		[Flags]
		public enum TargetingFlag
		{
				HighlightRow = 1 << 0,
				HighlightColumn = 1 << 1,
				HorizontalLock = 1 << 2,
				VerticalLock = 1 << 3,
				Aoe = 1 << 4,	// Is considered an AoE for damage falloff.
				Crosshair = 1 << 5,
				Square = 1 << 6,
				X = HighlightRow,
				Y = HighlightColumn,
				Position = X | Y,
				All = HighlightRow | HighlightColumn | HorizontalLock | VerticalLock | Aoe | Crosshair | Square,
		}
}
