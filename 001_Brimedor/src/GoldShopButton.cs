/*
 * Opens the gold shop while gold is below its storage limit; at or above the limit it shows the
 * maximum-gold banner instead.
 */
using Brimedor.StateMachine;
using UnityEngine;

public class GoldShopButton : Brimedor.AbstractButton
{
    protected override void OnClick()
    {
        if (Currencies.Get(TrollsModel.Rules.Currency.gold) < Singleton<Harvest>.Instance.Storage(TrollsModel.Rules.Currency.gold))
        {
            Brimedor.SceneService.LoadGoldShop(this);
        }
        else
        {
            Brimedor.SceneService.LoadBannerPopup(this, "MAX_RESOURCE_GOLD");
        }

    }
}
