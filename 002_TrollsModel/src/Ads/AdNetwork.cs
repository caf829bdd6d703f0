namespace TrollsModel.Ads
{
		/// <summary>
		/// Unknown is zero and the default. Add new networks only at the end so existing members
		/// keep their numbers.
		/// </summary>
		public enum AdNetwork
		{
				/// <summary>The ad network is unknown.</summary>
				Unknown,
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
				AdMob,
				/// <summary>Unity Ads.</summary>
				UnityAds,
				/// <summary>Unity ad emulator in Editor.</summary>
				UnityEditor,
		}
}
