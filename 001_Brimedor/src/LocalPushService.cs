/*
 * Schedules local reminders while the app is away and clears them when it returns. Pausing or
 * losing focus runs ScheduleAll, and resuming or regaining focus runs CancelAll; both return early
 * until WaitForRulesAndProgress.Ready is true. ScheduleAll queues one reminder for the
 * soonest-ending started upgrade, one for the next building to fill and three timed reminders.
 * Each reaches the shared static client with a JSON PushData payload as its action.
 */
using JetBrains.Annotations;
using Brimedor;
using Polyglot;
using Prime31;
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Push;
using UnityEngine;

public class LocalPushService : ServiceSingleton<LocalPushService>
{
    private static ILocalPushClient current;
 
    protected override void InitializeService()
	{
        // The client is always the Android one. It is kept in a static field that CancelAll and
        // Schedule both read.
        current = new AndroidLocalPushClient();
        current.Initialize();
		// Clears reminders left from an earlier session, but only if rules and progress are
		// already ready; otherwise CancelAll returns early.
		CancelAll();
	}

	private void CancelAll()
	{
        if (global::Brimedor.WaitForRulesAndProgress.Ready == false)
        {
            return;
        }

        if (current == null)
        {
            return;
        }

        current.CancelAllNotifications();
	}

	public void DebugNotifyNow()
	{
		CancelAll();
		ScheduleAll(true);
	}

	[UsedImplicitly]
	private void OnApplicationPause(bool pause)
	{
		Pause(pause);
	}

	[UsedImplicitly]
	private void OnApplicationFocus(bool focusStatus)
	{
		// Losing focus is treated like pausing, so reminders are scheduled. Regaining focus
		// cancels them and asks the plugin to check for pending notifications.
		Pause(!focusStatus);
		if (focusStatus)
		{
			EtceteraAndroid.checkForNotifications();
		}
	}

	private void Pause(bool pause)
	{
		if (pause)
		{
			ScheduleAll(false);
		}
		else
		{
			CancelAll();
		}
	}

	private void ScheduleAll(bool debugImmediate)
	{
        if (global::Brimedor.WaitForRulesAndProgress.Ready == false)
        {
            return;
        }

		ScheduleNextCollectableUpgrade(debugImmediate);
		ScheduleNextFullMine(debugImmediate);
		ScheduleTimed(debugImmediate);
	}

	private static DateTime ComputeFireTime(int days, int hourOfDay)
	{
		DateTime today = Clock.Today;
		// Counts from the start of today. For example, days 3 and hour 17 gives 17:00 three days
		// after today's date.
		DateTime result = today.AddDays(days).AddHours(hourOfDay);
		return result;
	}

	private void ScheduleNextCollectableUpgrade(bool debugImmediate)
	{
		List<Upgrade> list = (from data in Singleton<Upgrades>.Instance.InProgressUpgrades
		where data.Started && !data.Completed
		select data).ToList();
		// Keeps the earliest NextLevelEndTime. On a tie the comparison is false, so the later item
		// in the list wins. An empty list gives null, and nothing is scheduled.
		Upgrade upgrade = (list.Count <= 0) ? null : list.Aggregate((Upgrade left, Upgrade right) => (!(left.NextLevelEndTime < right.NextLevelEndTime)) ? right : left);
		if (upgrade == null)
		{
			return;
		}
		string upgradeName = upgrade.UpgradeName.ToUpperInvariant();
		// For an upgrade named Mine, the lookup tries PUSH_LOCAL_MINE_COLLECT_UPGRADE_TITLE first.
		// It falls back to the generic key when that key does not exist, and the description
		// follows the same rule.
		string titleKey = $"PUSH_LOCAL_{upgradeName}_COLLECT_UPGRADE_TITLE";
		string title = Localization.Get(titleKey);
		if (!Localization.KeyExist(titleKey))
		{
			title = Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_UPGRADE_TITLE");
		}
		string descriptionKey = $"PUSH_LOCAL_{upgradeName}_COLLECT_UPGRADE_DESC";
		string description = Localization.Get(descriptionKey);
		if (!Localization.KeyExist(descriptionKey))
		{
			description = Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_UPGRADE_DESC");
		}
		PushData pushData = new PushData
		{
			Source = PushSource.Local,
			Type = PushType.Upgrade,
			UpgradeName = upgrade.UpgradeName
		};
		Schedule(upgrade.NextLevelEndTime, title, description, pushData, debugImmediate);
	}

	private void ScheduleNextFullMine(bool debugImmediate)
	{
		Upgrade upgrade;
		DateTime time;
		if (!BuildingService.FindNextBuildingToFill(out upgrade, out time))
		{
			return;
		}
		string upgradeName = upgrade.UpgradeName.ToUpperInvariant();
		string titleKey = $"PUSH_LOCAL_{upgradeName}_COLLECT_CURRENCY_TITLE";
		string title = Localization.Get(titleKey);
		if (!Localization.KeyExist(titleKey))
		{
			title = Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_CURRENCY_TITLE");
		}
		string descriptionKey = $"PUSH_LOCAL_{upgradeName}_COLLECT_CURRENCY_DESC";
		string description = Localization.Get(descriptionKey);
		if (!Localization.KeyExist(descriptionKey))
		{
			description = Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_CURRENCY_DESC");
		}
		PushData pushData = new PushData
		{
			Source = PushSource.Local,
			Type = PushType.Upgrade,
			UpgradeName = upgrade.UpgradeName
		};
		Schedule(time, title, description, pushData, debugImmediate);
	}

	private void ScheduleTimed(bool debugImmediate)
	{
		PushData pushData = new PushData
		{
			Source = PushSource.Local,
			Type = PushType.Timed
		};
		// The same PushData object serves all three reminders, so they carry identical JSON
		// payloads.
		Schedule(ComputeFireTime(3, 17), Localization.Get("PUSH_LOCAL_3_DAYS_TITLE"), Localization.Get("PUSH_LOCAL_3_DAYS_DESC"), pushData, debugImmediate);
		Schedule(ComputeFireTime(14, 17), Localization.Get("PUSH_LOCAL_14_DAYS_TITLE"), Localization.Get("PUSH_LOCAL_14_DAYS_DESC"), pushData, debugImmediate);
		Schedule(ComputeFireTime(28, 17), Localization.Get("PUSH_LOCAL_28_DAYS_TITLE"), Localization.Get("PUSH_LOCAL_28_DAYS_DESC"), pushData, debugImmediate);
	}

	private void Schedule(DateTime time, string titleLoc, string descriptionLoc, PushData pushData, bool debugImmediate)
	{
		// Times already in the past are dropped rather than fired at once.
		if (time < Clock.UtcNow)
		{
			return;
		}
		current.ScheduleNotification(time, titleLoc, descriptionLoc, RestTools.ToJson(pushData));
	}
}
