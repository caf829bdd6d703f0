/*
 * Fills a price display from a currency and an amount. CurrencyButtonContent turns an upgrade
 * cost, an achievement reward or a currency value into one UpdateButton call, which sets the price
 * and the button's interactable state. CurrencyContent shows the amount, shows its Free part when
 * the amount is not positive, and turns on the icon that matches the currency.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    [System.Serializable]
    public class CurrencyButtonContent : ButtonContent
    {
        [SerializeField]
        private CurrencyContent currencyCount;

        /// <summary>
        /// Leaves the button interactable whatever the cost.
        /// </summary>
        public void UpdateButton(Upgrade data)
        {
            CurrencyValue cost = Upgrades.Instance.UpgradeCost(data);
            UpdateButton(cost.Type, cost.Value);
        }

        public void UpdateButton(Currency currency, int cost, bool interactable = true)
        {
            currencyCount.UpdateLayout(currency, cost);
            Button.interactable = interactable;
        }

        public void UpdateButton(Achievements.Achievement achievement)
        {
            CurrencyValue cost = Achievements.AchievementCurrency(achievement);
            // The button is interactable only once the achievement is finished.
            UpdateButton(cost.Type, cost.Value, achievement.Finished);
        }

        public void UpdateButton(CurrencyValue currencyValue, bool interactable = true)
        {
            UpdateButton(currencyValue.Type, currencyValue.Value, interactable);
        }
    }
    
    [System.Serializable]
    public class CurrencyContent : ContentPanel
    {
        [SerializeField]
        private IntLabel label;
        
        [SerializeField]
        private ContentPanel free;
        
        [SerializeField]
        private GameObject gold;
        
        [SerializeField]
        private GameObject supply;
        
        [SerializeField]
        private GameObject gems;

        public IntLabel Label
        {
            get => label;
            set => label = value;
        }

        public ContentPanel Free
        {
            get => free;
            set => free = value;
        }

        public void UpdateLayout(CurrencyValue currencyValue)
        {
            UpdateLayout(currencyValue.Type, currencyValue.Value);
        }

        /// <summary>
        /// A cost of 0 or less hides the number and, when Free has content, shows Free instead. For
        /// example, a cost of 0 hides the label and shows Free.
        /// </summary>
        public void UpdateLayout(Currency currency, int cost)
        {
            if (Label != null)
            {
                Label.Value = cost;
                Label.GameObject.SetActive(cost > 0);
            }
            else
            {
                Log.WarnNullRef("CurrencyContent", "Label", gold);
            }

            if (Free.HasContent)
            {
                Free.SetActive(cost <= 0);
            }
            
            // Gold, Supply and Gem each show only their own icon. Any other currency hides all
            // three.
            switch (currency)
            {
                case Currency.Gold:
                    UpdateLayout(true, false, false);
                    break;
                    
                case Currency.Supply:
                    UpdateLayout(false, true, false);
                    break;
                    
                case Currency.Gem:
                    UpdateLayout(false, false, true);
                    break;
                    
                default:
                    UpdateLayout(false, false, false);
                    break;
            }
        }

        /// <summary>
        /// Skips any icon that is not assigned, so a missing reference is silently ignored.
        /// </summary>
        public void UpdateLayout(bool showGold, bool showSupply, bool showGems)
        {
            if (gold)
            {
                gold.SetActive(showGold);
            }

            if (supply)
            {
                supply.SetActive(showSupply);
            }

            if (gems)
            {
                gems.SetActive(showGems);
            }
        }
    }
}
