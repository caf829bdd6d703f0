using System;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Label that states how much a currency's storage grows. For example, Gold and 500 show
    /// "Increases Gold storage by 500".
    /// </summary>
    public class Storage : MonoBehaviour
    {
        [SerializeField] private Text text;

        public void Refresh(Currency currency, float count)
        {
            text.text = String.Format("Increases {0} storage by {1}", Enum.GetName(typeof(Currency), currency), count);
        }
    }
}
