/*
 * Shop kinds are flags, so one value may combine several shops.
 */
using System;

namespace TrollsModel
{
		[Flags]
		public enum ShopType
		{
				None = 0,
				Gem = 1 << 0,
				Gold = 1 << 1,
				Supply = 1 << 2,
				Worker = 1 << 3,
		}
}
