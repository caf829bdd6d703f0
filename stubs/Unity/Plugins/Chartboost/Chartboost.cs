// Stand-in for the Chartboost ad SDK: there is no ad server, so once started every location has an
// interstitial and a rewarded video ready. Showing one displays nothing; it is recorded in ShownAds and
// closed on a later frame, a rewarded video as watched to the end, earning RewardedVideoReward gold (the
// reward the network's dashboard would set).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static readonly List<string> ShownAds = new List<string>();
        public static int RewardedVideoReward = 10;

        public static event Action<string> InterstitialClosed;
        public static event Action<string, int> RewardedVideoCompleted;

        static bool started;

        public static void Start()
        {
            started = true;
        }

        public static bool HasInterstitial(string location)
        {
            return started;
        }

        public static bool HasRewardedVideo(string location)
        {
            return started;
        }

        public static void ShowInterstitial(string location)
        {
            Show("Interstitial " + location, () => { if (InterstitialClosed != null) InterstitialClosed(location); });
        }

        public static void ShowRewardedVideo(string location)
        {
            var reward = RewardedVideoReward;
            Show("RewardedVideo " + location, () => { if (RewardedVideoCompleted != null) RewardedVideoCompleted(location, reward); });
        }

        static void Show(string ad, Action closed)
        {
            if (!started)
                return;
            ShownAds.Add(ad);
            Debug.Log("Chartboost: showing " + ad);
            PluginCallbacks.NextFrame(closed);
        }
    }
}
