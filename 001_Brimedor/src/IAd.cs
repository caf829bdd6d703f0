/// <summary>
/// One ad network as AdService uses it: what it can show, what is loaded now, and the calls to show
/// ads and ask for the gold its offers earned. The network reports back through AdService.
/// </summary>
public interface IAd
{
  bool IsSupported { get; }

  bool HasInterstitialCapability { get; }

  bool HasVideoAdsCapability { get; }

  bool HasOfferwallCapability { get; }

  bool IsInterstitialAvailable { get; }

  bool IsVideoAdsAvailable { get; }

  bool IsOfferwallAvailable { get; }

  bool IsInitialized { get; }

  void Initialize();

  void ShowInterstitialAd(string locationId);

  void ShowVideoAd();

  void ShowOfferwall();

  void RequestGoldReward();

  void _OnApplicationPause(bool isPaused);

  void _OnDestroy();
}
