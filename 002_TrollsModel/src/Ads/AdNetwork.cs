namespace TrollsModel.Ads
{
		/// <summary>
		/// Invalid is zero and the default. Add new networks only at the end so existing members
		/// keep their numbers.
		/// </summary>
		public enum AdNetwork
		{
				/// <summary>The ad network is unknown.</summary>
				Invalid,
				/// <summary>Chartboost ads.</summary>
				Chartboost,
				/// <summary>HeyZap ads.</summary>
				HeyZap,
				/// <summary>Vungle ads.</summary>
				Vungle,
				/// <summary>SponsorPay ads.</summary>
				SponsorPay,
				/// <summary>SuperSonicAds ads.</summary>
				SuperSonicAds,
				/// <summary>AdMob ads.</summary>
				Admob,
				/// <summary>Unity Ads.</summary>
				UnityAds,
				/// <summary>Unity ad emulator in Editor.</summary>
				UnityEditor,
				Trollster,
				Flurry,
				AdColony,
				Applovin,
				Everyplay,
				Applifier,
				Tapjoy,
		}
}
