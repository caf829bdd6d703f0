/*
 * Gold shop dialog on the shared pooled shop list: it sets its title before the base Open rebuilds
 * the entries, and fills each GoldShopEntry from its offer.
 */
using Brimedor.Village.UI;
using Polyglot;
using UnityEngine;

namespace Brimedor.Village.Shop
{
	public class GoldShopPanel : AbstractShopPanel<GoldShopPanel, GoldShopEntry>
	{
	    [SerializeField] LocalizedText title;

		protected override void Open()
		{
		    title.Key = "GOLD_SHOP_TITLE";
			base.Open();
		}

        protected override void UpdateLayoutOfItem(GoldShopEntry item, Offer offer)
        {
            item.UpdateLayout(offer);
        }
	}
}
