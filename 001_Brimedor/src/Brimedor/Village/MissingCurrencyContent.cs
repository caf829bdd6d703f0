/*
 * Holds the block that shows a missing currency amount beside a priced buy button, and the context
 * a caller hands to the missing-currency panel: the amount needed plus a callback for success.
 */
using Polyglot;
using System;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    [Serializable]
    public class MissingCurrencyContent : ContentPanel
    {
        [SerializeField] CurrencyContent missingCurrency;
        [SerializeField] CurrencyButtonContent button;

        public void UpdateLayout(CurrencyValue currencyCount, CurrencyValue cost)
        {
            missingCurrency.UpdateLayout(currencyCount);
            button.UpdateButton(cost, true);
        }

        public void SetListener(UnityAction call)
        {
            button.SetListener(call);
        }
    }

    public class MissingCurrencyContext
    {
		public CurrencyValue CurrencyValue { set; get; }
		/// <summary>
		/// May be null; the panel checks it before invoking.
		/// </summary>
		public Action Success { set; get; }
    }
}
