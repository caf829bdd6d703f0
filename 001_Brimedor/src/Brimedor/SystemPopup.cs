using System.Collections.Generic;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
	/// <summary>
	/// A system message with one button per choice; a choice closes the popup and is handed to the
	/// callback. Texts that are localization keys are shown translated, others as they are.
	/// </summary>
	public class SystemPopup : StateDialogSingleton<SystemPopup>
	{
		[SerializeField]
		private Text titleLabel;

		[SerializeField]
		private Text descriptionLabel;

		[SerializeField]
		private GameObject buttonPrefab;

		[SerializeField]
		private Transform buttonContent;

		public static SystemPopupContext Context { get; set; }

		protected override void Open()
		{
			base.Open();
			titleLabel.text = Localize(Context.Title);
			descriptionLabel.text = Localize(Context.Description);
			buttonContent.DestroyChildren();
			foreach (var choice in Context.Buttons)
			{
				var button = buttonContent.InstantiateChild<Button>(buttonPrefab);
				button.transform.FindComponent<Text>("Text").text = Localize(choice);
				button.onClick.AddListener(() => Choose(choice));
			}
		}

		/// <summary>
		/// Closes the popup, then tells the callback which button was chosen.
		/// </summary>
		public void Choose(string choice)
		{
			var callback = Context.Callback;
			PopupService.Instance.CloseSystemPopup();
			if (callback != null)
			{
				callback(choice);
			}
		}

		private static string Localize(string text)
		{
			return Localization.KeyExist(text) ? Localization.Get(text) : text;
		}

		public class SystemPopupContext
		{
			public string Title;

			public string Description;

			public UnityAction<string> Callback;

			public List<string> Buttons;

			public SystemPopupContext(string title, string description, UnityAction<string> callback, string[] buttons)
			{
				Title = title;
				Description = description;
				Callback = callback;
				Buttons = new List<string>(buttons);
			}
		}
	}
}
