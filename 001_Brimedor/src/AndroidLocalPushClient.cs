/*
 * Schedules and cancels Android local notifications through the EtceteraAndroid plugin. It keeps
 * each id the plugin returns, so CancelAllNotifications can cancel exactly what this instance
 * scheduled and then forget those ids.
 */
using Polyglot;
using Prime31;
using System;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;

public class AndroidLocalPushClient : ILocalPushClient
{
	/// <summary>
	/// The ids of the scheduled notifications, which CancelAllNotifications cancels.
	/// </summary>
	private readonly List<int> currentNotifications = new List<int>();

	public void Initialize()
	{
		EtceteraAndroid.checkForNotifications();
	}

	public void CancelAllNotifications()
	{
		for (int i = 0; i < currentNotifications.Count; i++)
		{
			int id = currentNotifications[i];
			EtceteraAndroid.cancelNotification(id);
		}
		currentNotifications.Clear();
	}

	public void ScheduleNotification(DateTime time, string titleLoc, string descriptionLoc, string action)
	{
		TimeSpan timeSpan = time - Clock.UtcNow;
		// Delay in seconds from now. Convert.ToInt64 rounds to the nearest whole second, and a
		// time already past gives a negative value.
		long seconds = Convert.ToInt64(timeSpan.TotalSeconds);
		AndroidNotificationConfiguration configuration = new AndroidNotificationConfiguration(seconds, titleLoc, descriptionLoc, titleLoc)
		{
			extraData = action
		};
		currentNotifications.Add(EtceteraAndroid.scheduleNotification(configuration));
	}
}
