using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Ads
{
	/// <summary>
	/// Ad network weights and priorities; a network's place in a priority list is its priority.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class ConfigurationData
	{
		[ProtoMember(1)]
		public Dictionary<AdNetwork, int> OfferWallWeights;

		[ProtoMember(2)]
		public List<AdNetwork> VideoAdPriorities;

		[ProtoMember(3)]
		public List<AdNetwork> InterstitialAdPriorities;
	}
}
