/*
 * Every call does nothing, so scheduling and cancelling are silent no-ops.
 */
using System;

public class EditorLocalPushClient : ILocalPushClient
{
	public void Initialize()
	{
	}

	public void CancelAllNotifications()
	{
	}

	public void ScheduleNotification(DateTime fireDate, string title, string text, string action)
	{
	}
}
