using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Shows an amount of a currency with that currency's icon.
    /// </summary>
    public class ResourceLabel : BehaviourExt
    {
        [SerializeField]
        private CurrencyContent content;

        public void Update(Currency currency, int value)
        {
            content.UpdateLayout(currency, value);
        }
    }
}
