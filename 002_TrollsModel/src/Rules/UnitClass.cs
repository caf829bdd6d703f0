/*
 * Unit class flags combine; Viking aliases Normal, and no member is zero.
 */
using System;

namespace TrollsModel.Rules
{
		[Flags]
		public enum UnitClass
		{
				Normal = 1 << 0,
				Elite = 1 << 1,
				Boss = 1 << 2,
				Barrier = 1 << 3,
				Viking = Normal,
		}
}
