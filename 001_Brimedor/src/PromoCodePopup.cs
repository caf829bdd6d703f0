/*
 * Takes a promo code from the input field and sends it to PromoCodeService, then reflects the
 * service's events. While the service is busy both buttons are disabled. An error swaps the label
 * to the error key, and success restores the description key and closes the dialog.
 */
using Brimedor;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;

public class PromoCodePopup : StateDialogSingleton<PromoCodePopup>
{
    [SerializeField]
    private InputField input;

    [SerializeField]
    private Button okButton;

    [SerializeField]
    private Text label;

    public InputField Input
    {
        get
        {
            return input;
        }
    }

    private Button OkButton
    {
        get
        {
            return okButton;
        }
        set
        {
            okButton = value;
        }
    }

    protected override void Initialize()
    {
        // Removing each handler before adding it keeps a repeated Initialize from subscribing the
        // same handler twice.
        PromoCodeService.Instance.IsBusyChanged -= InstanceOnIsBusyChanged;
        PromoCodeService.Instance.IsBusyChanged += InstanceOnIsBusyChanged;
        PromoCodeService.Instance.Error -= ErrorOccured;
        PromoCodeService.Instance.Error += ErrorOccured;
        PromoCodeService.Instance.Success -= Success;
        PromoCodeService.Instance.Success += Success;
    }

    public void OnEnable()
    {
        label.text = "PromoCode.Description";
        // The label holds a key, and OnLocalize is sent to the label's components after each
        // change of key.
        label.SendMessage("OnLocalize");
    }

    private void Success(PromoCodeResponse obj)
    {
        label.text = "PromoCode.Description";
        label.SendMessage("OnLocalize");
        Close();
    }

    private void ErrorOccured(string error)
    {
        label.text = "PromoCode.Error";
        label.SendMessage("OnLocalize");
    }

    private void InstanceOnIsBusyChanged(bool isBusy)
    {
        CloseButton.Interactable = !isBusy;
        OkButton.interactable = !isBusy;
    }

    public void OnOkButton()
    {
        PromoCodeService.Instance.UnlockPromoCode(Input.text);
    }
}
