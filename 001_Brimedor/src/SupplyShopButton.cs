using Brimedor;
using Brimedor.Village;
using UnityEngine;

/// <summary>
/// Button that opens the missing-currency scene for an empty supply value when clicked.
/// </summary>
public class SupplyShopButton : AbstractButton
{
    protected override void OnClick()
    {
        SceneService.LoadMissingCurrency(this, CurrencyValue.SupplyEmpty);
    }
}                          
