/*
 * Open fills the text from the static Context and schedules CloseBanner, which sends the scene's
 * state machine to offState after showTime seconds.
 */
using Polyglot;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// A short localized message that closes itself after a while; only one is shown at a time.
	/// </summary>
	public class BannerPopup : StateDialogSingleton<BannerPopup>
	{
		[SerializeField]
		private LocalizedText text;

		[SerializeField]
		private float showTime = 2f;

		[SerializeField]
		private Brimedor.StateMachine.StateDesc offState;

		public static BannerContext Context { get; set; }

		public static bool IsOpened
		{
			get { return HasInstance() && Instance.IsOpen; }
		}

		protected override void Open()
		{
			base.Open();
			// Context must be set before the state opens.
			text.UpdateLayout(Context.TextKey, Context.Parameters);
			// Cancelling first means a banner reopened while shown stays up a full showTime rather
			// than closing at the earlier timer.
			CancelInvoke("CloseBanner");
			Invoke("CloseBanner", showTime);
		}

		private void CloseBanner()
		{
			Brimedor.StateMachine.FSMService.Go(Scene.State.FSM, offState);
		}

		public class BannerContext
		{
			public string TextKey;

			public object[] Parameters;

			public BannerContext(string textKey, object[] parameters)
			{
				TextKey = textKey;
				Parameters = parameters;
			}
		}
	}
}
