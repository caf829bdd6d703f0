using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.Shop
{
    /// <summary>
    /// Dialog that shows the Offer stored in the static Context when it opens. It spreads the
    /// offer's content over a fixed list of slot panels, shows the rebate and total gem value, and
    /// wires the price button to a purchase. Context must be set before the dialog opens, because
    /// Open reads it with no null check. Start waits until rules and progress are loaded, then
    /// turns the dialog off.
    /// </summary>
    public class VillageShopPanel : StateDialogSingleton<VillageShopPanel>
    {
        public VillageShopPanel() {}

        public static Offer Context { get; set; }

        [UsedImplicitly]
        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null;
            }
            TurnOff();
        }

        [SerializeField] private LocalizedText title;
        [SerializeField] private FloatLabel rebate;
        [SerializeField] private Animator animator;
        [State("Brimedor.Village.Shop")] [SerializeField] private List<OfferContentPanel> offerContents;
        [SerializeField] private IntLabel totalValue;
        [SerializeField] private CurrencyButtonContent button;

        protected override void Open()
        {
            base.Open();
            UpdateLayout(Context);
        }

        protected override void Close()
        {
            // Count is reset on close; UpdateLayout sets it again the next time the dialog opens.
            animator.SetInteger("Count", 0);
            base.Close();
        }

        private void UpdateLayout(Offer context)
        {
            title.Key = context.NameLocalizationKey;
            var dbOffer = context.DbOffer;
            UnityEngine.Debug.Log(RestTools.ToJson(dbOffer));
            var content = dbOffer.Content;
            var upgrades = content.Upgrades;
            var hasWorker = false;
            var hasCurrency = false;
            // Slots are filled in order. Upgrades come first, one per slot by index, then at most
            // one currency slot, then at most one worker slot, and any slot left over is hidden.
            // Example: with 4 slots, 2 upgrades, a valid currency and a worker, slots 0–1 get the
            // upgrades, slot 2 the currency and slot 3 the worker. With only 3 slots, the worker
            // is never shown.
            for (var index = 0; index < offerContents.Count; index++)
            {
                var offerContent = offerContents[index];
                var upgrade = index < upgrades.Count ? upgrades[index] : null;
                if (upgrade != null)
                {
                    offerContent.UpdateLayout(upgrade);
                }
                else
                {
                    if (!hasCurrency && content.CurrencyValue.IsValid())
                    {
                        offerContent.UpdateLayout(content.CurrencyValue, content.CurrencyGemValue);
                        hasCurrency = true;
                    }
                    else
                    {
                        if (!hasWorker && content.Worker)
                        {
                            offerContent.UpdateLayout(content.Worker, content.WorkerGemValue);
                            hasWorker = true;
                        }
                        else
                        {
                            offerContent.CanvasGroup.alpha = 0;
                        }
                    }
                }
            }

            rebate.PercentValue = dbOffer.Rebate;
            totalValue.Value = content.TotalGemValue;
            button.UpdateButton(context.Price, true);
            // The lambda captures the context parameter, so a purchase uses the offer on display
            // even if the static Context changes later. After the purchase, the dialog steps back
            // in the FSM stack.
            button.SetListener(() => OnPurchase(context));
            // Count is the number of slots left visible (alpha > 0) by the loop above.
            animator.SetInteger("Count",
                offerContents.CountAll(offer => offer.CanvasGroup.alpha > 0));
        }

        private void OnPurchase(Offer offer)
        {
            Offers.Purchase(offer, Brimedor.StateMachine.FSMService.GoBackInStack);
        }
    }
}
