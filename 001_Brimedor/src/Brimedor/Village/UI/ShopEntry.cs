/*
 * List entry that shows an Offer's name and description and buys it on click. Subclasses override
 * OnClick to pass a completion callback.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ShopEntry : BehaviourExt
    {
        public Offer Offer { get; set; }
        [SerializeField] private LocalizedText title;
        [SerializeField] private LocalizedText text;
        [SerializeField] private Button button;

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;
            title.Key = Offer.NameLocalizationKey;
            text.Key = Offer.DescLocalizationKey;
            // Clearing old listeners first stops a reused entry from firing one purchase per
            // earlier UpdateLayout call.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnClick);
        }

        protected virtual void OnClick()
        {
            Offers.Purchase(Offer, null);
        }
    }
}
