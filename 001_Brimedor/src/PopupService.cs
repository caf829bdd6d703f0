/*
 * Opens dialog, system, banner, can't-afford and gem shop popups through SceneService, passing
 * itself as owner. It closes dialog or system popups by moving their scene's state machine to the
 * serialized off state. Can't-afford requests are routed by currency: supply and gold show a
 * missing-currency popup for the shortfall, while gems open the gem shop with the full cost.
 */
using System;
using Brimedor;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

public class PopupService : ServiceSingleton<PopupService>
{
	[SerializeField]
	private SceneState dialogScene;
	[SerializeField]
	private SceneState systemPopupScene;
	[SerializeField]
	private SceneState bannerScene;
	[SerializeField]
	private StateDesc offState;

	public void ShowBannerPopup(string textKey)
	{
		SceneService.LoadBannerPopup(this, textKey);
	}

	public void ShowDialogPopup(string titleKey, string descriptionKey, string okButtonKey, UnityAction okButtonAction = null, string cancelButtonKey = null, UnityAction cancelButtonAction = null)
	{
		DialogPopup.DialogPopupContext context = new DialogPopup.DialogPopupContext(titleKey, descriptionKey, okButtonKey, okButtonAction, cancelButtonKey, cancelButtonAction);
		SceneService.LoadDialogPopup(this, context, null, null);
	}

	public void ShowDialogPopupLocalized(string titleText, string descriptionText, string okButtonText, UnityAction okButtonAction = null, string cancelButtonText = null, UnityAction cancelButtonAction = null)
	{
		// Unlike the key-based ShowDialogPopup, this takes text that is already localized, so
		// OpenLocalized fills the context instead of the key constructor.
		DialogPopup.DialogPopupContext context = new DialogPopup.DialogPopupContext();
		context.OpenLocalized(titleText, descriptionText, okButtonText, okButtonAction, cancelButtonText, cancelButtonAction);
		SceneService.LoadDialogPopup(this, context, null, null);
	}

	public void ShowSystemPopup(string titleText, string descriptionText, UnityAction<string> callback, params string[] buttons)
	{
		SystemPopup.SystemPopupContext context = new SystemPopup.SystemPopupContext(titleText, descriptionText, callback, buttons);
		SceneService.LoadSystemPopup(this, context, null, null);
	}

	public void ShowCantAffordPopup(CurrencyValue cost, System.Action finishSuccess = null)
	{
		// Any other currency type matches no case and shows nothing.
		switch (cost.Type)
		{
			case Currency.Supply:
				ShowCantAffordSupplyPopup(cost, finishSuccess);
				break;
			case Currency.Gold:
				ShowCantAffordGoldPopup(cost, finishSuccess);
				break;
			case Currency.Gem:
				ShowCantAffordGemsPopup(cost, finishSuccess);
				break;
		}
	}

	private void ShowCantAffordSupplyPopup(CurrencyValue cost, System.Action finishSuccess)
	{
		int held = Currencies.Get(Currency.Supply);
		// The shortfall is the cost minus what is held; for example, a cost of 500 with 320 held
		// shows 180 missing. The value is not clamped, so holding more than the cost gives zero or
		// a negative amount.
		int shortfall = cost.Value - held;
		CurrencyValue missing = new CurrencyValue
		{
			Value = shortfall,
			Type = Currency.Supply
		};
		SceneService.LoadMissingCurrency(this, missing, finishSuccess, null, null);
	}

	private void ShowCantAffordGoldPopup(CurrencyValue cost, System.Action finishSuccess = null)
	{
		int held = Currencies.Get(Currency.Gold);
		int shortfall = cost.Value - held;
		CurrencyValue missing = new CurrencyValue
		{
			Value = shortfall,
			Type = Currency.Gold
		};
		SceneService.LoadMissingCurrency(this, missing, finishSuccess, null, null);
	}

	private void ShowCantAffordGemsPopup(CurrencyValue cost, System.Action finishSuccess = null)
	{
		// Gems skip the shortfall step and pass the full cost value; finishSuccess is not passed
		// on.
		SceneService.LoadGemShop(this, cost.Value, null, null);
	}

	public void CloseDialogPopup()
	{
		GoBackInStackOrClose(dialogScene);
	}

	public void CloseSystemPopup()
	{
		GoBackInStackOrClose(systemPopupScene);
	}

	private void GoBackInStackOrClose(SceneState scene)
	{
		// A missing serialized scene is logged and ignored instead of throwing.
		if (scene == null)
		{
			Log.ErrorNullRef("GUI.Popup", "scene", this);
			return;
		}
		// Both close methods share this step. The scene only selects which state machine is moved
		// to the off state.
		FSMService.Go(scene.State.FSM, offState, null);
	}
}
