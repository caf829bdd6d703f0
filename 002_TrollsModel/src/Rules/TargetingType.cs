using System;

namespace TrollsModel.Rules
{
		/// <summary>
		/// A definition of different types of targeting.
		/// Default means the targeting type is defined by built-in rules.
		/// All means everything in a specified selection that can be taken by the specified budget will be
		/// included from target selection.
		/// </summary>
		public enum TargetingType
		{
				/// <summary>
				/// None is zero, so an unset targeting type falls back to built-in rules.
				/// </summary>
				None,
				All,
				RandomOffset,
				TriLane,
				Range,
				Area,
				Self,
				Grid,
				Simple,
		}
}
