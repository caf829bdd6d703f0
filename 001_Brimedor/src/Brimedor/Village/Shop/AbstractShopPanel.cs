/*
 * Base for shop dialogs that list the offers of one location as pooled entries. Each Open returns
 * the previous entries to the pool, then asks Offers for this panel's Location and, in the
 * callback, takes one entry per offer from the pool under parent and lets the subclass fill it
 * through UpdateLayoutOfItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Village.Shop
{
    public abstract class AbstractShopPanel<T, TItem> : StateDialogSingleton<T> 
        where T : class
        where TItem : BehaviourExt
    {
        [SerializeField] StateMachine.StateDesc offState;

        [SerializeField] GameObject shopEntryPrefab;
        [SerializeField] Transform parent;

        /// <summary>
        /// Tracks the entries currently shown so the next refresh can return them to the pool under
        /// the same prefab.
        /// </summary>
        readonly List<TItem> shopItems = new List<TItem>(6);

        protected override void Open()
        {
            base.Open();
            UpdateLayout();
        }

        void UpdateLayout()
        {
            if (shopEntryPrefab == null)
            {
                Log.ErrorNullRef(Name, "shopEntryPrefab", this);
                return;
            }

            for (int i = 0; i < shopItems.Count; i++)
            {
                var item = shopItems[i];
                PoolService.Put(shopEntryPrefab, item.GameObject);
            }
            shopItems.Clear();

            Offers.Instance.Find(Location, delegate (List<Offer> offers)
            {
                // A null or empty list leaves the shop empty, since the old entries were already
                // pooled.
                if (offers == null || offers.Count <= 0) return;
                for (int i = 0; i < offers.Count; i++)
                {
                    Offer offer = offers[i];
                    TItem entry = PoolService.Get<TItem>(shopEntryPrefab, parent);
                    if (entry == null)
                    {
                        Log.ErrorNullRef(Name, "entry", this);
                        // A failed pool get stops filling; entries added before it stay shown and
                        // tracked.
                        return;
                    }

                    UpdateLayoutOfItem(entry, offer);
                    shopItems.Add(entry);
                }
            });
        }

        protected abstract void UpdateLayoutOfItem(TItem item, Offer offer);

    }
}
