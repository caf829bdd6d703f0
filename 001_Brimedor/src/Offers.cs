/*
 * Wraps server offers and buys them. Each Offer holds a server DbOffer and looks up a shop rule by
 * name. Without a rule, the localization keys are empty and the sort order is 0, and offers
 * without a rule are dropped when a list is received. The Offers singleton posts find requests,
 * keeps the last received list, and calls back with the valid offers. Premium offers go to the
 * real-money store. Other offers are bought with in-game currency, and a can't-afford popup
 * appears first when the player lacks the price.
 */
using TrollsModel;
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;

public class Offer : ISortOrder, ILocalizedName, ILocalizedDesc
{
    /// <summary>
    /// Chains to the name constructor, which looks up the rule, and then stores the server record
    /// that the other properties read.
    /// </summary>
    public Offer(DbOffer dbOffer) : this(dbOffer.Name)
    {
        DbOffer = dbOffer;
    }

    public List<string> UpgradeNames = new List<string>();

    public Offer(string offerName)
    {
        Rule = Rules.Offers.TryGetValue(offerName);
    }

    public string Name { get { return DbOffer.Name; } }
    public DbOffer DbOffer { get; private set; }

    public string NameLocalizationKey { get { return Rule != null ? Rule.NameLocalizationKey : string.Empty; } set { } }
    public string DescLocalizationKey { get { return Rule != null ? Rule.DescLocalizationKey : string.Empty; } set { } }
    public int SortOrder { get { return Rule != null ? Rule.SortOrder : 0; } set { } }

    public TrollsModel.ShopRules.OfferRule Rule { get; private set; }
    public string ProductId { get { return DbOffer.ProductId; } }
    /// <summary>
    /// Built from the record's currency type and amount each time it is read.
    /// </summary>
    public CurrencyValue Price { get { return new CurrencyValue(DbOffer.Currency, DbOffer.Amount); } }
    /// <summary>
    /// Empty when the store is not initialized or does not know the product id.
    /// </summary>
    public string RealMoneyPrice { get { return Singleton<RealMoneyStore>.Instance.Cost(ProductId); } }

    public bool Available { get; set; }
    public bool Premium
    {
        get { return DbOffer.Premium; }
    }

    public DbOfferContent Content
    {
        get { return DbOffer.Content; }
    }

    /// <summary>
    /// An offer counts as special when its content grants daily gems.
    /// </summary>
    public bool Special
    {
        get { return Content != null && Content.DailyGemsAmount > 0; }
    }
}

public class Offers : Singleton<Offers>
{
    private static List<Offer> CurrentOffers { get; set; }

    /// <summary>
    /// A null offer logs a warning and stops. The onSuccess callback only applies to currency
    /// purchases and is not passed to the real-money path.
    /// </summary>
    public static void Purchase(Offer offer, Action onSuccess = null)
    {
        if (offer == null)
        {
            Log.WarnNullRef("Offer", "offer", null);
            return;
        }

        if (offer.Premium)
            PurchaseForRealMoney(offer);
        else
        {
            PurchaseForCurrency(offer, onSuccess);
        }
    }

    private static void PurchaseForRealMoney(Offer offer)
    {
        var productId = offer.ProductId;
        Singleton<RealMoneyStore>.Instance.InitiatePurchase(productId);
    }

    private static void PurchaseForCurrency(Offer offer, Action onSuccess)
    {
        if (Currencies.Has(offer.Price))
            DoPurchase(offer, onSuccess);
        else
        {
            // The popup receives a continuation, so the purchase can still run after the player
            // acts on the popup.
            Singleton<PopupService>.Instance.ShowCantAffordPopup(offer.Price, () => DoPurchase(offer, onSuccess));
        }
    }

    private DateTime nextVillageOfferCheck = DateTime.MinValue;

    public void Find(LocationType location, Action<List<Offer>> callback)
    {
        StartCoroutine(RestTools.Post<List<DbOffer>>("Offers/Find",
            new OfferRequest() { Location = location.ToString() },
            (err, dbOffers) => 
                OfferCallback(err, dbOffers, location, callback)));
    }
    /// <summary>
    /// On an error the callback is not invoked. Otherwise only offers whose location string equals
    /// the enum member name are kept.
    /// </summary>
    private void OfferCallback(string err, List<DbOffer> dbOffers, LocationType location, Action<List<Offer>> callback)
    {
        if (!string.IsNullOrEmpty(err))
        {
            return;
        }

        var list = dbOffers.Where(offer => offer.Location == Enum.GetName(typeof(LocationType), location)).ToList();
        OnOffersReceived(callback, list);
    }

    /// <summary>
    /// Polls the server at most once an hour. A call within the hour after the last check answers
    /// null right away, and the next check time is set before the request is sent.
    /// </summary>
    public void FindOneVillageOffer(Action<Offer> callback)
    {
        if (nextVillageOfferCheck >= Clock.UtcNow)
        {
            callback(null);
            return;
        }

        nextVillageOfferCheck = Clock.UtcNow.AddHours(1);
        FindOne(LocationType.Village, callback);
    }

    /// <summary>
    /// Asks the shop for offers with at least the given gem count; null entries and offers from
    /// other locations are dropped.
    /// </summary>
    public void FindGemOffer(int mimimumGems, Action<List<Offer>> callback)
    {
        var location = LocationType.Shop.ToString();
        StartCoroutine(RestTools.Post<List<DbOffer>>("Offers/Find",
            new OfferRequest() { Location = location, MinimumGems = mimimumGems },
            (err, dbOffers) =>
            {
                if (!string.IsNullOrEmpty(err))
                    return;

                OnOffersReceived(callback, dbOffers.Where(offer => offer != null && offer.Location == location));
            }));
    }

    /// <summary>
    /// Hands the first valid offer to the callback, or null when the list is empty.
    /// </summary>
    public void FindOne(LocationType location, Action<Offer> callback)
    {
        Find(location,
            (List<Offer> list) =>
                callback(list.FirstOrDefault()));
    }

    /// <summary>
    /// The filtered list replaces CurrentOffers before the callback runs.
    /// </summary>
    private void OnOffersReceived(Action<List<Offer>> callback, IEnumerable<DbOffer> dbOffers)
    {
        var valid =
            dbOffers.Select(dbOffer => new Offer(dbOffer))
                    .Where((offer) => offer.Rule != null)
                    .ToList();

        CurrentOffers = valid;

        callback.Invoke(valid);
    }

    private static void DoPurchase(Offer offer, Action onSuccess = null)
    {
        LoginServer.Execute("Offers/Purchase", new PurchaseOfferRequest { Id = offer.DbOffer._id }, response =>
            OnOfferPurchased(offer, response, onSuccess));
    }

    /// <summary>
    /// onSuccess runs only when a response arrived.
    /// </summary>
    private static void OnOfferPurchased(Offer offer, PlayerResponse response, Action onSuccess = null)
    {
        if (response != null && onSuccess != null)
            onSuccess();
    }

    /// <summary>
    /// Returns the army whose name matches the last played campaign, or null when no name is stored
    /// or no army matches.
    /// </summary>
    private static ArmyData FindLastPlayedArmy()
    {
        var name = Singleton<GameProgress>.Instance.Data.LastPlayedCampaignName;
        return string.IsNullOrEmpty(name)
            ? null
            : Singleton<GameProgress>.Instance.Data.Armies.FirstOrDefault(data => data.Name == name);
    }
}
