/*
 * One row of the gem shop. The panel calls UpdateSpecialLayout or UpdateLayout depending on
 * whether the offer is special; each fills title and description its own way, then both share
 * UpdateData for the icon, the real-money price, the optional flavor labels and the purchase
 * button.
 */
using System;
using Brimedor;
using Brimedor.Village.UI;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class GemShopEntry : BehaviourExt
    {
        [SerializeField] LocalizedText title;
        [SerializeField] LocalizedText text;
        [SerializeField] Image image;
        [SerializeField] ButtonContent button;
        [SerializeField] Text cost;
        [SerializeField] TextContent leftFlavor;
        [SerializeField] TextContent rightFlavor;

        public Offer Offer { get; set; }

        public void UpdateSpecialLayout(Offer offer)
        {
            Offer = offer;
            title.Key = Offer.NameLocalizationKey;
            // Special offers put the daily gem amount into the description, while regular offers
            // put the currency amount into the title.
            text.UpdateLayout(Offer.DescLocalizationKey, offer.Content.DailyGemsAmount);
            UpdateData(offer);
        }

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;
            title.UpdateLayout(Offer.NameLocalizationKey, offer.Content.CurrencyValue.Value);
            text.Key = Offer.DescLocalizationKey;
            UpdateData(offer);
        }

        void UpdateData(Offer offer)
        {
            NamedSprite namedSprite = ShopSpriteRegistry.FindByName(offer.Rule.IconName);
            if (namedSprite != null)
            {
                image.sprite = namedSprite.Sprite;
            }
            else
            {
                // When the icon name is not registered, the image keeps whatever sprite it already
                // had.
                Log.ErrorNullRef("GemShop", "Offer.Rule.IconName = '" + offer.Rule.IconName + "'", this);
            }

            // Shows the offer's real-money price string, not an in-game currency amount.
            cost.text = offer.RealMoneyPrice;
            UpdateFlavor(offer.Rule.LeftFlavorKey, leftFlavor);
            UpdateFlavor(offer.Rule.RightFlavorKey, rightFlavor);
            button.SetListener(OnClick);
        }

        void UpdateFlavor(string textKey, TextContent content)
        {
            // Used for both the left and right label: a null or empty key hides the label.
            bool hasLeftFlavor = !String.IsNullOrEmpty(textKey);
            content.SetActive(hasLeftFlavor);
            if (hasLeftFlavor)
            {
                content.Key = textKey;
            }
        }

        void OnClick()
        {
            // The gem purchase sound is passed as the purchase's completion callback.
            Offers.Purchase(Offer, Singleton<Sound>.Instance.PlayGemPurchase);
        }
    }
}
