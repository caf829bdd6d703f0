/*
 * Exposes debug actions as public methods for UI buttons, and each forwards to a game service:
 * DebugLibrary for level, campaign and progress shortcuts, GameProgress for gold, Stage for
 * battle, AdService for ad flows and LocalPushService for notifications. Several unlock and
 * complete handlers only log a NotImplemented error through Log.Error. Apart from the
 * nullGameObject field read by Crash, the panel keeps no state of its own.
 */
using Brimedor;
using Brimedor.Debug;
using UnityEngine;

public class DebugPanel : Singleton<DebugPanel>
{
    #region Level

    public GameObject nullGameObject;

    public void CompleteCurrentLevel()
    {
        // Passes 100 as the argument to DebugLibrary.CompleteCurrentLevel.
        DebugLibrary.CompleteCurrentLevel(100);
    }

    public void CompleteCampaign()
    {
        DebugLibrary.CompleteCampaign();
    }

    public void CompleteChapter()
    {
        DebugLibrary.CompleteChapter();
    }

    #endregion Level

    #region Progress

    public void OnClearProgress()
    {
        DebugLibrary.Reset();
    }

    public void AskForReview()
    {
        // Skips the request when no ReviewService singleton exists, and the button then does
        // nothing.
        if (Singleton<ReviewService>.HasInstance())
        {
            Singleton<ReviewService>.Instance.AskForReview();
        }
    }

    public void Crash()
    {
        Debug.Log(nullGameObject.ToString());
        Application.Quit();
    }

    private void RecurseUntilCrash()
    {
        RecurseUntilCrash();
    }

    public void DeletePrefs()
    {
        P31Prefs.removeAll();
    }

    public void OnUnlockAll()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnUnlockTrolls()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnUnlockSpells()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnUnlockSlots()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnUnlockLevels()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnCompleteLevels()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnCompleteNextLevel()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void OnUnlockNextStage()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    public void NullProgress()
    {
        DebugLibrary.NullProgressData();
    }

    #endregion Progress

    #region Battle

    public void OnKillAllVikings()
    {
        Stage.KillAllVikings();
    }

    public void OnInflict50AllVikings()
    {
        // Passes 500 as the damage dealt to every viking.
        DebugLibrary.InflictDamageAllVikings(500);
    }

    public void OnAddGold()
    {
        // Adds 1,000,000 through the delta update, while OnResetGold sets the value to 0 through
        // the immediate update.
        GameProgress.Instance.Gold.UpdateValueAndApparentDelta(1000000);
    }

    public void OnResetGold()
    {
        GameProgress.Instance.Gold.UpdateValueAndApparentImmediate(0);
    }

    public void OnResetStageUnlocks()
    {
        Log.Error("Debug", ErrorCode.NotImplemented, "Not implemented.", this);
    }

    #endregion Battle

    #region Ads

    public void AmazonButton()
    {
        // Unlike the other stubs, this one logs with a null context object.
        Log.Error("Debug", ErrorCode.NotImplemented, "AmazonButton() not implemented.", null);
    }

    public DebugPanel()
    {
    }

        #endregion Ads

        #region Social

        private void OnFacebookGraphPostCompleted(string error, object obj)
    {
    }

    #endregion Social

    #region Video

    public void ShowOfferWall()
    {
        // The debug ad calls pass null callbacks and a Debug placement name; the video prompt
        // receives its title and description as localization keys.
        AdService.Instance.ShowOfferwall(null, "Debug");
    }

    #endregion Video

    #region Unity Ads

    public void ShowInterstitialAd()
    {
        AdService.Instance.ShowInterstitial("LevelComplete", null);
    }

    public void ShowBrandEngageOffers()
    {
        AdService.Instance.PromptToWatchVideoAd(null, null, "Debug", "Ads.ShowAdPrompt.Title", "Ads.ShowAdPrompt.Description");
    }

        public void RequestAdGoldReward()
        {
            AdService.Instance.RequestAdGoldReward();
        }

        #endregion Unity Ads

        #region Notifications

        public void ScheduleLocalNotifications()
        {
            LocalPushService.Instance.DebugNotifyNow();
        }

        #endregion Notifications

        public void OnEnable()
    {
        // Returns early when GameProgress has no instance; nothing else follows the check.
        if ( !GameProgress.HasInstance() )
        {
            return;
        }
    }

    /// <summary>
    /// Reads only the Hours and Minutes components, so a span of 1 day, 2 hours and 5 minutes
    /// yields "Time Remaining: 2 hours, 5 minutes".
    /// </summary>
    private static string GetTimeRemaing(System.TimeSpan span)
    {
        return "Time Remaining: " + span.Hours + " hours, " + span.Minutes + " minutes";
    }
}
