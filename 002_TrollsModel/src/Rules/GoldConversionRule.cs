using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
		/// <summary>
		/// PriceLimits is null, not empty, when the data holds no entries.
		/// </summary>
		[ProtoContract(SkipConstructor = true)]
		public class GoldConversionRule
		{
				/// <summary>
				/// Used to specify what portion of overflowing resources will be stored.
				/// </summary>
				[ProtoMember(7)]
				public List<PriceLimit> PriceLimits;
		}
}
