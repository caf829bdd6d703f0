/*
 * Interstitial ad screen: Show switches the AdsFSM machine to its Interstitial state and labels
 * the location, and Close switches it Off and tells AdService the interstitial finished.
 */
using UnityEngine;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine.UI;

public class InterstitialAd : Singleton<InterstitialAd>
{
    [SerializeField]
    private Text label;

	public void Show(string locationId)
	{
		FSMService.Go("AdsFSM", "Interstitial");
		label.text = "Showing interstitial at " + locationId;
	}

	public void Close()
	{
	    FSMService.Go("AdsFSM", "Off");
		AdService.Instance.FireInterstitialFinished();
	}
}
