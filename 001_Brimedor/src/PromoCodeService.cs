/*
 * Claims a promo code with a REST GET, raising IsBusyChanged around the request and Success or
 * Error when it ends. A reply counts as success only with no error text and a non-null response.
 * In that case gold is granted before Success fires, and IsBusy is cleared last in both cases.
 */
using Brimedor;
using System;
using TrollsModel;
using UnityEngine;

public class PromoCodeService : ServiceSingleton<PromoCodeService>
{
	[NonSerialized]
	private bool isBusy;

	public event Action<bool> IsBusyChanged;

	public event Action<string> Error;

	public event Action<PromoCodeResponse> Success;

	public bool IsBusy
	{
		get
		{
			return isBusy;
		}
		set
		{
			isBusy = value;
			if (this.IsBusyChanged != null)
			{
				this.IsBusyChanged(value);
			}
		}
	}

    public void UnlockPromoCode(string value)
    {
        IsBusy = true;
		string code = "ClaimCode?Code=" + value;
        StartCoroutine(RestTools.Get<PromoCodeResponse>(code, PromoCodeReceived));
    }

	private void PromoCodeReceived(string error, PromoCodeResponse response)
	{
		if (string.IsNullOrEmpty(error) && response != null)
		{
			Unlock(response);
			if (this.Success != null)
			{
				this.Success(response);
			}
		}
		else if (this.Error != null)
		{
			this.Error(error);
		}
		IsBusy = false;
	}

	private void Unlock(PromoCodeResponse response)
	{
		UnlockGold(response);
		UnlockStages(response);
	}

	public bool UnlockGold(PromoCodeResponse response)
	{
		// Zero or negative gold grants nothing and returns false.
		if (response.Gold > 0)
		{
			Singleton<GameProgress>.Instance.Gold.UpdateValueAndApparentDelta(response.Gold, false);
			return true;
		}
		return false;
	}

	public bool UnlockStages(PromoCodeResponse response)
	{
		Log.Error("PromoCode", ErrorCode.NotImplemented, "Not implemented.", this);
		return false;
	}
}
