/*
 * Pairs a Limit with a Price; GoldConversionRule keeps a list of these.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class PriceLimit
		{
				[ProtoMember(1)]
				public int Limit;
				[ProtoMember(2)]
				public int Price;
		}
}
