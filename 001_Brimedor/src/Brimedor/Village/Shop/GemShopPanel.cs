/*
 * Gem shop dialog listing gem offers as pooled entries, split into a special section and a regular
 * list. It rebuilds on every Open and whenever a real-money purchase completes. A rebuild returns
 * the current entries to the pool matching their prefab, then requests gem offers with the static
 * Context's MinimumValue, or 0 when Context is null, and builds both sections in the callback,
 * hiding the special section when it stays empty.
 */
using Brimedor.StateMachine;
using Brimedor.Village.UI;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Brimedor.Village.Shop
{
    public class GemShopContext
    {
        public int MinimumValue { get; set; }
    }

	public class GemShopPanel : StateDialogSingleton<GemShopPanel>
	{
		[SerializeField] LocalizedText title;
		[SerializeField] StateMachine.StateDesc offState;

        [SerializeField] GameObject specialPrefab;
        [SerializeField] GameObject prefab;
        [SerializeField] Transform specialParent;
        [SerializeField] Transform parent;

	    /// <summary>
	    /// Static, so a value stays in effect across openings until it is replaced.
	    /// </summary>
	    public static GemShopContext Context;

		readonly List<GemShopEntry> shopItems = new List<GemShopEntry>(6);

	    protected override void Initialize()
	    {
		    base.Initialize();
			// Removing before adding keeps exactly one subscription of this handler even if
			// Initialize runs more than once.
			RealMoneyStore.PurchaseComplete -= OffersOnPurchaseComplete;
			RealMoneyStore.PurchaseComplete += OffersOnPurchaseComplete;
	    }

        void OffersOnPurchaseComplete()
        {
            UpdateLayout();
        }

        protected override void Open()
        {
	        base.Open();
            UpdateLayout();
		}

        void UpdateLayout()
        {
	        title.Key = "GEM_SHOP_TITLE";

			if (prefab == null)
            {
                Log.ErrorNullRef(Name, "shopEntryPrefab", this);
                return;
            }

            for (int i = 0; i < shopItems.Count; i++)
            {
                var item = shopItems[i];
                // The pool key must be the prefab the entry came from; Createoffers chose that
                // prefab by Offer.Special, so the same flag picks it here.
                if (item.Offer.Special)
                {
                    PoolService.Put(specialPrefab, item.GameObject);                    
                }
                else
                {
                    PoolService.Put(prefab, item.GameObject);                    
                }
            }
            shopItems.Clear();

	        int minimumValue = Context != null ? Context.MinimumValue : 0;
            Offers.Instance.FindGemOffer(minimumValue, Createoffers);
        }

        void Createoffers(List<Offer> offers)
        {
            // Sorted in place before building, so the order within each section follows SortOrder.
            offers.Sort(PlayerEntityService.SortOrder);
            bool hasSpecialOffers = false;
            for (int i = 0; i < offers.Count; i++)
            {
                Offer offer = offers[i];

                if (offer.Special)
                {
                    GemShopEntry specialEntry = AddOffer(specialPrefab, specialParent);
                    specialEntry.UpdateSpecialLayout(offer);
                    hasSpecialOffers = true;
                }
                else
                {
                    GemShopEntry entry = AddOffer(prefab, parent);
                    entry.UpdateLayout(offer);
                }

            }

	        // Hidden when no offer in this batch is special.
	        specialParent.gameObject.SetActive(hasSpecialOffers);
        }

        GemShopEntry AddOffer(GameObject entryPrefab, Transform entryParent)
        {
            GemShopEntry entry = PoolService.Get<GemShopEntry>(entryPrefab, entryParent);
            if (entry == null)
			{
				Log.ErrorNullRef(Name, "entry", this);
				// The entry is not tracked when the pool returns nothing.
				return null;
			}
            shopItems.Add(entry);
            return entry;
        }

    }
}
