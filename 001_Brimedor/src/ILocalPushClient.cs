using System;

/// <summary>
/// A platform's local notifications: scheduled for a time with a title, a text and the action data
/// handed back when one is opened.
/// </summary>
public interface ILocalPushClient
{
	void Initialize();

	void CancelAllNotifications();

	void ScheduleNotification(DateTime time, string titleLoc, string descriptionLoc, string action);
}
