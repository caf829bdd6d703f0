using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows ads through the first supported ad network that has one ready: interstitials, rewarded
/// videos (once the player accepts the prompt) and the offerwall. Each show's callback runs when the
/// network reports the ad finished; with no ad ready it runs at once. GoldAwardedEvent is for gold
/// a network's offers award outside a video.
/// </summary>
public class AdService : Singleton<AdService>
{
	public static event Action<int> GoldAwardedEvent;

	private readonly List<IAd> networks = new List<IAd>();
	private Action interstitialFinished;
	private Action videoFinished;

	public bool IsAdsEnabled
	{
		get { return networks.Any(network => network.IsSupported && network.IsInitialized); }
	}

	protected override void Initialize()
	{
		networks.Add(new ChartboostAdService());
		networks.Add(new AdMobService());
		foreach (var network in networks.Where(network => network.IsSupported))
		{
			network.Initialize();
		}
	}

	private IAd FindNetwork(Func<IAd, bool> ready)
	{
		return networks.FirstOrDefault(network => network.IsSupported && network.IsInitialized && ready(network));
	}

	public void ShowInterstitial(string locationId, Action finished)
	{
		var network = FindNetwork(ad => ad.HasInterstitialCapability && ad.IsInterstitialAvailable);
		interstitialFinished = finished;
		if (network == null)
		{
			FireInterstitialFinished();
			return;
		}
		network.ShowInterstitialAd(locationId);
	}

	public void FireInterstitialFinished()
	{
		var finished = interstitialFinished;
		interstitialFinished = null;
		if (finished != null)
		{
			finished();
		}
	}

	/// <summary>
	/// Asks with a dialog (title and description are localization keys) whether to watch a video;
	/// watched runs when it has played, declined when the player says no or no video is ready.
	/// </summary>
	public void PromptToWatchVideoAd(Action watched, Action declined, string locationId, string titleKey, string descriptionKey)
	{
		var network = FindNetwork(ad => ad.HasVideoAdsCapability && ad.IsVideoAdsAvailable);
		if (network == null)
		{
			if (declined != null)
			{
				declined();
			}
			return;
		}
		PopupService.Instance.ShowDialogPopup(titleKey, descriptionKey, "OK", () =>
		{
			PopupService.Instance.CloseDialogPopup();
			videoFinished = watched;
			network.ShowVideoAd();
		}, "CANCEL", () =>
		{
			PopupService.Instance.CloseDialogPopup();
			if (declined != null)
			{
				declined();
			}
		});
	}

	public void FireVideoFinished()
	{
		var finished = videoFinished;
		videoFinished = null;
		if (finished != null)
		{
			finished();
		}
	}

	public void ShowOfferwall(Action closed, string locationId)
	{
		var network = FindNetwork(ad => ad.HasOfferwallCapability && ad.IsOfferwallAvailable);
		if (network != null)
		{
			network.ShowOfferwall();
		}
		if (closed != null)
		{
			closed();
		}
	}

	/// <summary>
	/// Asks every network for the gold its offers earned since the last request.
	/// </summary>
	public void RequestAdGoldReward()
	{
		foreach (var network in networks.Where(network => network.IsSupported && network.IsInitialized))
		{
			network.RequestGoldReward();
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		foreach (var network in networks)
		{
			network._OnApplicationPause(isPaused);
		}
	}

	protected override void Shutdown()
	{
		foreach (var network in networks)
		{
			network._OnDestroy();
		}
	}
}
