/*
 * Debug row that shows an offer's name, availability, price and product id as generic controls,
 * with a Purchase button enabled only when the offer is available.
 */
using UnityEngine.Events;

namespace Brimedor.Village.UI
{
    public class DebugOfferEntry : UGUIComponentBehavior
    {
        public Offer Offer { get; set; }

        public void UpdateLayout(Offer offer)
        {
            Offer = offer;

            AddLabel("Offer.Name", Offer.Name);
            AddToggle("Offer.Available", null, Offer.Available);
            AddInput("Offer.Price", null, Offer.Price.ToString());
            AddButton(null, "Purchase", OnClick, Offer.Available);

            AddLabel("Rule.Name", offer.Name);
            AddLabel("ProductId", offer.ProductId);
        }

        protected virtual void OnClick()
        {
            // Purchases with no completion callback.
            Offers.Purchase(Offer, null);
        }
    }
}
