/*
 * Fills a text label with an English sentence naming the currency and the increase, for example
 * "Increases gold capacity by 250".
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class Capacity : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        public void Refresh(Currency currency, float count)
        {
            text.text = string.Format("Increases {0} capacity by {1}", System.Enum.GetName(typeof(Currency), currency), count);
        }
    }
}
