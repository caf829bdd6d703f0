/*
 * Adapts the Chartboost SDK to the IAd interface: Initialize hooks two SDK events and starts the
 * SDK, and _OnDestroy unhooks them. Closed interstitials and completed videos are reported to
 * AdService; offerwall and pause calls do nothing.
 */
using System;
using ChartboostSDK;

/// <summary>
/// Chartboost ads: interstitials and rewarded videos, no offerwall. A video watched to the end pays
/// its reward through GoldAwardedEvent; Chartboost pays nothing later, so there is no gold to request.
/// </summary>
public class ChartboostAdService : IAd {
  /// <summary>
  /// The one location checked for availability and used for every video.
  /// </summary>
  private const string DefaultLocation = "Default";

  public static event Action<int> GoldAwardedEvent;

  public bool IsSupported {
    get { return true; }
  }

  public bool HasInterstitialCapability {
    get { return true; }
  }

  public bool HasVideoAdsCapability {
    get { return true; }
  }

  public bool HasOfferwallCapability {
    get { return false; }
  }

  public bool IsInterstitialAvailable {
    get { return Chartboost.HasInterstitial(DefaultLocation); }
  }

  public bool IsVideoAdsAvailable {
    get { return Chartboost.HasRewardedVideo(DefaultLocation); }
  }

  public bool IsOfferwallAvailable {
    get { return false; }
  }

  public bool IsInitialized {
    get;
    private set;
  }

  public void Initialize() {
    Chartboost.InterstitialClosed += OnInterstitialClosed;
    Chartboost.RewardedVideoCompleted += OnRewardedVideoCompleted;
    Chartboost.Start();
    IsInitialized = true;
  }

  public void ShowInterstitialAd(string locationId) {
    // A null or empty locationId falls back to the default location.
    Chartboost.ShowInterstitial(string.IsNullOrEmpty(locationId) ? DefaultLocation : locationId);
  }

  public void ShowVideoAd() {
    Chartboost.ShowRewardedVideo(DefaultLocation);
  }

  public void ShowOfferwall() {}

  public void RequestGoldReward() {}

  public void _OnApplicationPause(bool isPaused) {}

  public void _OnDestroy() {
    Chartboost.InterstitialClosed -= OnInterstitialClosed;
    Chartboost.RewardedVideoCompleted -= OnRewardedVideoCompleted;
  }

  /// <summary>
  /// A close at any location is reported; the location argument is ignored.
  /// </summary>
  private void OnInterstitialClosed(string locationId) {
    Singleton<AdService>.Instance.FireInterstitialFinished();
  }

  private void OnRewardedVideoCompleted(string locationId, int reward) {
    // AdService hears of the finished video before reward listeners get the amount, which is the
    // value the SDK passed.
    Singleton<AdService>.Instance.FireVideoFinished();
    if (GoldAwardedEvent != null) {
      GoldAwardedEvent(reward);
    }
  }
}
