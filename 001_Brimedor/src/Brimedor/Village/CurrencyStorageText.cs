/*
 * Shows the player's amount of one currency on an animated counter and switches its text to the
 * capped style once the amount reaches the storage limit from Harvest. It refreshes on currency
 * change events, after an upgrade is collected, when enabled, and once rules and progress have
 * loaded at start.
 */
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;
using JetBrains.Annotations;
using Brimedor.Style;

namespace Brimedor.Village
{
    public class CurrencyStorageText : BehaviourExt
    {
        [SerializeField] LabelCounter labelCounter;
        [SerializeField] Brimedor.Style.StyledText styledText;
        [SerializeField] TextStyleSetting uncappedStyle;
        [SerializeField] TextStyleSetting cappedStyle;
        [SerializeField] Currency currency;

        private TextStyleSetting currentSetting;

        [UsedImplicitly]
        public IEnumerator Start()
        {
            yield return new WaitForRulesAndProgress();
            if (GameProgress.IsLoaded && Rules.IsLoaded)
            {
                OnCurrencyChanged(currency, Currencies.Get(currency));
            }
        }

        [UsedImplicitly]
        public void OnEnable()
        {
            // Removing before adding keeps a single subscription even if OnEnable runs twice;
            // OnDisable removes both, so a disabled label gets no updates.
            Currencies.CurrencyChanged -= OnCurrencyChanged;
            Currencies.CurrencyChanged += OnCurrencyChanged;
            Upgrades.UpgradeCollected -= UpdateCurrency;
            Upgrades.UpgradeCollected += UpdateCurrency;

            // Refreshes right away only when the data is ready; otherwise Start refreshes after
            // its wait.
            if (GameProgress.IsLoaded && Rules.IsLoaded)
            {
                OnCurrencyChanged(currency, Currencies.Get(currency));
            }
        }

        [UsedImplicitly]
        public void OnDisable()
        {
            Currencies.CurrencyChanged -= OnCurrencyChanged;
            Upgrades.UpgradeCollected -= UpdateCurrency;
        }

        void UpdateCurrency(Upgrade obj)
        {
            // Ignores the collected upgrade and re-reads the stored amount.
            UpdateLabelCounter(Currencies.Get(currency));
        }

        private void OnCurrencyChanged(Currency changedCurrency, int amount)
        {
            if (changedCurrency == currency)
            {
                UpdateLabelCounter(amount);
            }
        }

        private void UpdateLabelCounter(int amount)
        {
            // Nothing updates until a Harvest instance exists. The capped style applies at the
            // limit too: with storage 500, an amount of 500 is capped and 499 is not.
            if (!Singleton<Harvest>.HasInstance()) { return; }
            int storageThreshold = Singleton<Harvest>.Instance.Storage(currency);
            styledText.TextStyleSetting = amount >= storageThreshold ? cappedStyle : uncappedStyle;
            labelCounter.TargetValue = amount;
        }
    }
}
