/*
 * Shop-side service that waits at startup for the ad and store singletons and can report purchases
 * to the server. The startup coroutine polls AdService every 0.2 seconds, then RealMoneyStore
 * every frame, until each has an instance. The purchase handler builds a LogPurchase record from
 * the transaction and from player, stage and client-version data. It posts that record to
 * "LogPurchase", with PurchaseLogged as the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopServer : ServiceSingleton<ShopServer>
{
	protected override void InitializeService()
	{
		
		// Waiting runs in a coroutine, so initialization returns without blocking on the other
		// services.
		StartCoroutine(StartUp());
	}

	public IEnumerator StartUp()
	{
		while (!AdService.HasInstance()) yield return new WaitForSeconds(.2f);
		while (!RealMoneyStore.HasInstance()) yield return null;
	}

    /// <summary>
    /// Record posted by the purchase handler, filled from the transaction and the current player,
    /// stage and client version.
    /// </summary>
    public class LogPurchase
    {
        public string ShopItemName;
        public string ProductId;
        public string PlayerId;
        public string TransactionId;
        public string ShopName;
        public string CurrentLevelName;
        public string ClientVersion;
    }

    public class LogOfferwall
    {
        public string OfferId;
        public string PlayerId;
        public string GoldAwarded;
        public string ShopName;
        public string CurrentLevelName;
        public string ClientVersion;
    }

    void InstanceOnProductPurchaseSuccessful(Transaction transaction)
	{
		// A null transaction is logged as an error, and nothing is posted.
		if (transaction == null)
        {
			Log.ErrorNullRef("GameServer", "transaction", this);
			return;
        }

        LogPurchase logData = new LogPurchase
        {
            ShopItemName = transaction.ShopItemName,
            PlayerId = LoginSettings.PlayerId,        
            ShopName = transaction.ShopName,
            TransactionId = transaction.Identifier,
            ProductId = transaction.ProductIdentifier,
            CurrentLevelName = GameProgress.Instance.LastPlayedStageName,
            ClientVersion = Brimedor.ClientVersion.CurrentString
        };
        
        // Runs as a coroutine on this service, so the request is tied to this object's lifetime.
        StartCoroutine(RestTools.Post<object>("LogPurchase", logData, PurchaseLogged));
	}

	void InstanceOnOfferwallSuccessful(OfferwallTransaction offerwallTransaction)
    {
        // A null GoldAwarded is logged as an error and the handler returns early.
        if (offerwallTransaction.GoldAwarded == null) {
            Log.ErrorNullRef("GameServer", "transaction", this);
            return;
        }
	}

    private void PurchaseLogged(string err, object obj)
    {
        return;
    }

    private void OfferwallLogged()
    {
        return;
    }
}
