/*
 * Pairs a currency with a GameObject prefab in serializable form, so both can be set in the Unity
 * inspector and read or replaced through the two properties.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    [Serializable]
    public class CurrencyPrefab
    {
        [SerializeField] private GameObject prefab;
        [SerializeField] private Currency currency;

        public Currency Currency
        {
            get { return this.currency; }
            set { this.currency = value; }
        }

        public GameObject Prefab
        {
            get { return this.prefab; }
            set { this.prefab = value; }
        }
    }
}
