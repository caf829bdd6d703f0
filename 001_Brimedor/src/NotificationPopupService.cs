/*
 * Shows queued notifications as dialog popups while the main or play FSM is in a configured state.
 * Each NotificationState links a state name to a flag mask. Entering such a state starts one
 * coroutine that takes the first matching notification from NotificationService, shows it, removes
 * it and waits for it to be closed, over and over. The shared showPopups flag both prevents a
 * second coroutine and stops the running one when either FSM enters an unlisted state.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Brimedor.StateMachine;

using UnityEngine;

public class NotificationPopupService : ServiceSingleton<NotificationPopupService>
{
    [SerializeField]
    private FSMDesc mainDescriptor;

    [SerializeField]
    private FSMDesc playDescriptor;

    [SerializeField]
    private List<NotificationState> mainFSM;

    [SerializeField]
    private List<NotificationState> playFSM;

    /// <summary>
    /// Shared by both FSM handlers, so while one coroutine runs, entering another listed state does
    /// not change the mask it filters by.
    /// </summary>
    private bool showPopups;

    protected override void InitializeService()
    {
        FSMService.AddStateChangedListener(OnMainFSMStateChanged, mainDescriptor);
        FSMService.AddStateChangedListener(OnPlayFSMStateChanged, playDescriptor);
    }

    private void OnPlayFSMStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != playDescriptor)
        {
            return;
        }

        // If state names repeat, the first matching entry wins.
        NotificationState state = playFSM.FindFirstOrDefault(x => x.StateName == toState.Name);
        if (state != null)
        {
            if (!showPopups)
            {
                showPopups = true;
                StartCoroutine(ShowAllPopupsOfType(state.Flag));
            }
        }
        else
        {
            showPopups = false;
        }
    }

    private void OnMainFSMStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != mainDescriptor)
        {
            return;
        }

        NotificationState state = mainFSM.FindFirstOrDefault(x => x.StateName == toState.Name);
        if (state != null)
        {
            if (!showPopups)
            {
                showPopups = true;
                StartCoroutine(ShowAllPopupsOfType(state.Flag));
            }
        }
        else
        {
            showPopups = false;
        }
    }

    private IEnumerator ShowAllPopupsOfType(NotificationFlag flag)
    {
        NotificationService.CheckForNewNotifications();

        while (showPopups)
        {
            Notification notification = NotificationService.FirstNotification(flag);

            // Wait in case we asked for more, there will be more popups shown when we do get new notifications
            if (notification == null)
            {
                // Polls once per frame, so notifications added later through award events still
                // get shown.
                yield return null;
            }
            else
            {
                ShowNotificationPopup(notification);

                // Exits early when popups are switched off, without closing the dialog.
                while (!notification.Closed && showPopups)
                {
                    yield return null;
                }
            }
        }
    }

    private static void ShowNotificationPopup(Notification notification)
    {
        if (notification == null)
        {
            Log.ErrorNullRef("Notification", "notification", null);
            return;
        }

        // Counted when the popup is shown, before the OK button is pressed.
        if (notification.Flags == NotificationFlag.SocialInviteReward)
        {
            GameProgress.InviteRewardsAcceptedCount++;
        }

        // Matches exact values, so a notification that carries several flags, or any other flag,
        // throws before it is removed.
        switch (notification.Flags)
        {
            case NotificationFlag.AdServiceCoinsReceived:
            case NotificationFlag.SocialInviteReward:
            case NotificationFlag.SocialConnectReward:
            case NotificationFlag.SocialPostReward:
            case NotificationFlag.GuardUnlocked:
                Singleton<PopupService>.Instance.ShowDialogPopupLocalized(
                    GetTitleLoc(notification),
                    GetDescriptionLoc(notification),
                    Polyglot.Localization.Get("OK"),
                    () => { ClosePopup(notification); },
                    null,
                    null);
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // Removed right after showing so that FirstNotification moves on; the coroutine tracks it
        // only through its local reference until ClosePopup marks it closed.
        NotificationService.RemoveNotification(notification);
    }

    public static string GetTitleLoc(Notification notification)
    {
        string friendName = notification.FacebookName;

        // For AdServiceCoinsReceived the key is "Notification.AdServiceCoinsReceived.Title",
        // formatted with the friend name as {0}.
        string titleLocKey = "Notification." + notification.Flags + ".Title";
        string titleLoc = Polyglot.Localization.Get(titleLocKey);
        string title = string.Format(titleLoc, friendName);

        return title;
    }

    public static string GetDescriptionLoc(Notification notification)
    {
        string friendName = notification.FacebookName;

        string descriptionLocKey = "Notification." + notification.Flags + ".Text";
        string descriptionLoc = Polyglot.Localization.Get(descriptionLocKey);
        // {0} is the friend name and {1} is the gold reward, so a 50-gold ad award fills {1} with
        // 50.
        string description = string.Format(descriptionLoc, friendName, notification.GoldReward);

        return description;
    }

    private static void ClosePopup(Notification notification)
    {
        notification.Close();
        Singleton<PopupService>.Instance.CloseDialogPopup();
    }
}
