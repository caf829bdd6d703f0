/*
 * One row of the gold shop: shows the offer's localized name and description, its icon at native
 * size and its price, and buys the offer on click with the spend-gems sound as the completion
 * callback.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class GoldShopEntry : BehaviourExt
    {
        [SerializeField] LocalizedText title;
        [SerializeField] LocalizedText text;
        [SerializeField] Image image;
        [SerializeField] ButtonContent button;
        [SerializeField] IntLabel cost;

        public Offer Offer { get; set; }

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;

            title.Key = Offer.NameLocalizationKey;
            text.Key = Offer.DescLocalizationKey;
            NamedSprite namedSprite = ShopSpriteRegistry.FindByName(offer.Rule.IconName);
            if (namedSprite != null)
            {
                image.sprite = namedSprite.Sprite;
                // Resizes the image to the sprite's own pixel size; skipped when no sprite is
                // found.
                image.SetNativeSize();
            }
            else
            {
                Log.ErrorNullRef("GoldShop", "Offer.Rule.IconName = '" + offer.Rule.IconName + "'", this);
            }

            // Shows the offer's in-game price value, unlike gem rows, which show a real-money
            // price.
            cost.Value = offer.Price.Value;
            button.SetListener(OnClick);
        }

        void OnClick()
        {
            Offers.Purchase(Offer, Singleton<Sound>.Instance.PlaySpendGems);
        }
    }
}
