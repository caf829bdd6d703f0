/*
 * Implements the ad interface for the AdMob network, but reports itself as unsupported, and its
 * show, offerwall and reward calls do nothing. Initialize only sets a flag. The private handlers
 * compare an incoming ad unit id with the two stored ids. ReceivedAd marks video or interstitial
 * as available. DismissingAd reports the finished ad to the AdService singleton.
 */
using TrollsModel.Ads;
using UnityEngine;

public class AdMobService : IAd {
  private const string LogId = "Ads.AdMob";
  /// <summary>
  /// The interstitial and video ad unit ids are matched by value against the id passed to
  /// ReceivedAd and DismissingAd. Setting either id to null turns off its matching capability.
  /// </summary>
  private static string Image = "ca-app-pub-0000000000000000/IMAGE_AD_UNIT_ID";
  private static string Video = "ca-app-pub-0000000000000000/VIDEO_AD_UNIT_ID";

  public AdNetwork AdNetwork {
    get { return AdNetwork.Admob; }
  }

  public bool IsSupported {
    get { return false; }
  }

  public bool HasInterstitialCapability {
    get { return Image != null; }
  }

  public bool HasVideoAdsCapability {
    get { return Video != null; }
  }

  public bool HasOfferwallCapability {
    get { return false; }
  }

  public bool IsInterstitialAvailable {
    get;
    private set;
  }

  public bool IsVideoAdsAvailable {
    get;
    private set;
  }

  public bool IsOfferwallAvailable {
    get { return false; }
  }

  public bool IsInitialized {
    get;
    private set;
  }

  public bool HasManagerComponent {
    get { return false; }
  }

  public string ManagerComponentName {
    get { return null; }
  }

  public void Initialize() {
    IsInitialized = true;
  }

  private void ShowOverlay(string id) { }

  private void LeavingApplication(string id) { }

  private void DismissingAd(string id) {
    // Video is tested first, so if the two ids were equal, only the video branch would run.
    if (id == Video) {
      Singleton<AdService>.Instance.FireVideoFinished();
    } else if (id == Image) {
      Singleton<AdService>.Instance.FireInterstitialFinished();
    }
  }

  private void ReceivedAd(string id) {
    if (id == Video) {
      IsVideoAdsAvailable = true;
    } else if (id == Image) {
      IsInterstitialAvailable = true;
    }
  }

  public void ShowInterstitialAd(string locationId) {}

  public void ShowVideoAd() {}
  public void ShowOfferwall() {}

  public void RequestGoldReward() { }

  public void _OnApplicationPause(bool isPaused) { }

  public void _OnDestroy() { }
}
