/*
 * Dialog shown when the player lacks gold or supply. On Open it reads a MissingCurrencyContext
 * stored on the state machine stack for the current state, hides all four option blocks, then
 * shows either a harvest button, when the harvestable amount covers the need, or a purchase
 * option: gems for gold, a resource offer for supply. Harvesting and a completed purchase run the
 * context's Success callback and go back in the state stack. When the gold's gem price exceeds the
 * player's gems, the gem shop opens with the shortfall instead.
 */
using System;
using Brimedor.StateMachine;
using JetBrains.Annotations;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    public class MissingCurrencyPanel : StateDialogSingleton<MissingCurrencyPanel>
    {
        public MissingCurrencyPanel() {}

        [SerializeField] private LocalizedText screenTitle;
        [SerializeField] private LocalizedText screenDescription;

        [State("Brimedor.Village")] [SerializeField] private MissingCurrencyContent gold;
        [SerializeField] private ButtonContent harvestGold;

        [State("Brimedor.Village")] [SerializeField] private MissingCurrencyContent supply;
        [SerializeField] private ButtonContent harvestSupply;

        /// <summary>
        /// Set by Initialize(context) during Open; the button handlers dereference it without a
        /// check, so they rely on Open having found a context.
        /// </summary>
        public MissingCurrencyContext Context { get; set; }

        /// <summary>
        /// Binds the four buttons to their handlers; Open later decides which of them are visible.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            gold.SetListener(OnPurchaseGold);
            harvestGold.SetListener(OnHarvestGold);
            supply.SetListener(OnPurchaseSupply);
            harvestSupply.SetListener(OnHarvestSupply);
        }

        private void OnHarvestGold()
        {
            Sound.Instance.PlayClick();
            // UpdateGold only shows this button when the harvestable gold covers the needed
            // amount.
            Harvest.Instance.HarvestAll(Currency.Gold);
            SuccessAndClose();
        }

        private void OnHarvestSupply()
        {
            Sound.Instance.PlayClick();
            Harvest.Instance.HarvestAll(Currency.Supply);
            SuccessAndClose();
        }

        private void OnPurchaseGold()
        {
            Sound.Instance.PlayClick();
            var value = Context.CurrencyValue;
            // Uses the same GoldToGems conversion as the price shown by UpdateGold, so the check
            // matches what the player saw.
            var cost = GemCost.GoldToGems(value.Value);
            var gems = Currencies.Get(Currency.Gems);
            if (gems >= cost)
            {
                SuccessAndClose();
            }
            else
            {
                // Example: a cost of 30 gems with 12 held gives a shortfall of 18, which is passed
                // to the gem shop.
                var shortVillageShopOffer = cost - gems;
                SceneService.LoadGemShop(this, shortVillageShopOffer);
            }
        }

        private void OnPurchaseSupply()
        {
            Sound.Instance.PlayClick();
            // The offer arrives through a callback; if none is found, nothing happens and the
            // dialog stays open, otherwise SuccessAndClose runs when the purchase completes.
            Offers.Instance.FindOne(LocationType.Resource, offer =>
            {
                if (offer != null)
                {
                    Offers.Purchase(offer, SuccessAndClose);
                }
            });
        }

        private void SuccessAndClose()
        {
            if (Context.Success != null) Context.Success();
            // Returns to the state below this dialog on the state machine stack.
            Brimedor.StateMachine.FSMService.GoBackInStack();
        }

        protected override void Open()
        {
            base.Open();
            // The context is looked up by the current scene state, after base.Open has run.
            var parameter = FSMStack.GetContext(Scene.State);
            var value = parameter as MissingCurrencyContext;
            if (value != null)
            {
                Initialize(value);
            }
            else
            {
                // With no context nothing is reset: Context and the visible blocks keep the values
                // from the previous opening.
                Log.ErrorNullRef("MissingResourcePanel", "MissingCurrencyContext", this);
            }
        }

        /// <summary>
        /// Overload distinct from the parameterless Initialize override; called on every Open with
        /// a valid context.
        /// </summary>
        private void Initialize(MissingCurrencyContext context)
        {
            Context = context;
            // All four are hidden first so that only the block chosen below is visible.
            gold.SetActive(false);
            harvestGold.SetActive(false);
            supply.SetActive(false);
            harvestSupply.SetActive(false);
            var currencyValue = context.CurrencyValue;
            // Currency types other than Gold and Supply leave every block hidden and the title and
            // description keys unchanged.
            switch (currencyValue.Type)
            {
                case Currency.Gold:
                    UpdateGold(currencyValue);
                    break;
                case Currency.Supply:
                    UpdateSupply(currencyValue);
                    break;
            }
        }

        private void UpdateGold(CurrencyValue currencyValue)
        {
            var harvest = Harvest.Instance.CanHarvest(currencyValue.Type);
            // Example: needing 500 gold with 600 harvestable shows the harvest button; with 400
            // harvestable it shows the gem purchase priced at GoldToGems(500).
            if (harvest >= currencyValue.Value)
            {
                // Can harvest all gold
                screenTitle.Key = "MISSING_CURRENCY_GOLD_HARVEST_TITLE";
                screenDescription.Key = "MISSING_CURRENCY_GOLD_HARVEST_DESC";
                harvestGold.SetActive(true);
            }
            else
            {
                // Gold is missing
                screenTitle.Key = "MISSING_CURRENCY_GOLD_TITLE";
                screenDescription.Key = "MISSING_CURRENCY_GOLD_DESC";
                gold.SetActive(true);
                gold.UpdateLayout(currencyValue, new CurrencyValue(Currency.Gems, GemCost.GoldToGems(currencyValue.Value)));
            }
        }

        private void UpdateSupply(CurrencyValue currencyValue)
        {
            var harvest = Harvest.Instance.CanHarvest(currencyValue.Type);
            // Unlike gold, a need of 0 skips the harvest branch even though any harvest amount of
            // 0 or more would satisfy the comparison.
            if (currencyValue.Value > 0 && harvest >= currencyValue.Value)
            {
                // Can harvest all supply
                screenTitle.Key = "MISSING_CURRENCY_SUPPLY_HARVEST_TITLE";
                screenDescription.Key = "MISSING_CURRENCY_SUPPLY_HARVEST_DESC";
                harvestSupply.SetActive(true);
            }
            else
            {
                // Supply is missing
                screenTitle.Key = "MISSING_CURRENCY_SUPPLY_TITLE";
                screenDescription.Key = "MISSING_CURRENCY_SUPPLY_DESC";
                // The supply block appears only once an offer comes back, and shows the offer's
                // own amount and price rather than the missing amount; with no offer, no option is
                // visible.
                Offers.Instance.FindOne(LocationType.Resource, offer =>
                {
                    if (offer != null)
                    {
                        supply.SetActive(true);
                        supply.UpdateLayout(offer.Content.CurrencyValue, offer.Price);
                    }
                });
            }
        }
    }
}
