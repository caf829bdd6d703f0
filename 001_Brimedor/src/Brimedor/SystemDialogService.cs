using UnityEngine.Events;

namespace Brimedor
{
	/// <summary>
	/// Alerts shown in the system popup.
	/// </summary>
	public class SystemDialogService : Singleton<SystemDialogService>
	{
		public const string OkButton = "OK";
		public const string DismissButton = "CANCEL";

		/// <summary>
		/// The callback gets the chosen button.
		/// </summary>
		public void ShowAlert(string title, string message, UnityAction<string> callback, params string[] buttons)
		{
			PopupService.Instance.ShowSystemPopup(title, message, callback, buttons);
		}

		/// <summary>
		/// An alert that can be dismissed; the callback runs only when it is confirmed.
		/// </summary>
		public void ShowAlertDismiss(string title, string message, UnityAction<string> callback)
		{
			ShowAlert(title, message, response =>
			{
				if (response == OkButton)
				{
					callback(response);
				}
			}, OkButton, DismissButton);
		}
	}
}
