/*
 * Sets up real-money in-app purchases with Unity Purchasing and verifies them with the game
 * server. Start waits until the rules are loaded, registers the product id of each offer rule as a
 * consumable, and initializes the store; OnInitialized then stores the controller. Until that
 * happens, InitiatePurchase logs an error and Cost returns empty. ProcessPurchase forwards the
 * receipt to the server and returns Pending. The purchase is confirmed only in OnVerified, which
 * then raises PurchaseComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.ShopRules;
using UnityEngine;
using UnityEngine.Purchasing;

public class RealMoneyStore : Singleton<RealMoneyStore>, IStoreListener
{
    public static event Action PurchaseComplete;

    private IStoreController Controller { get; set; }
    private IExtensionProvider Extensions { get; set; }

    [UsedImplicitly]
    private IEnumerator Start()
    {
        // Checks once per frame until the rules are loaded, because the product list comes from
        // the offer rules.
        while (!Rules.IsLoaded)
            yield return null;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        if (builder == null)
        {
            Log.ErrorNullRef("Purchasing", "builder", this);
            yield break;
        }

        var offerRules = Rules.Offers.Values.Where(rule => !string.IsNullOrEmpty(rule.ProductId)).ToList();
        foreach (var offerRule in offerRules)
        {
            var productId = offerRule.ProductId;
            if (string.IsNullOrEmpty(productId))
            {
                Log.ErrorNullRef("Purchasing", offerRule.Name + ".ProductId", this);
                continue;
            }

            builder.AddProduct(productId, ProductType.Consumable);
        }

        try
        {
            // Initialization runs asynchronously and reports back through OnInitialized or
            // OnInitializeFailed on this listener.
            UnityPurchasing.Initialize(this, builder);
        }
        catch (Exception e)
        {
            Log.Error("Purchasing", ErrorCode.Unknown, "UnityPurchasing.Initialize() failed with error: " + e);
        }

        yield return null;
    }

    public void InitiatePurchase(string purchaseId)
    {
        if (Controller == null)
        {
            Log.Error("Purchasing", ErrorCode.InvalidParameter, "Could not initiate purchase due to store controller not initialized.", this);
            return;
        }

        Controller.InitiatePurchase(purchaseId);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// A missing product logs an error and stays pending. Otherwise the receipt JSON is read, its
    /// Payload is read as a second JSON document, and its json and signature fields are sent to the
    /// platform's verification route.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs eventArgs)
    {
        var product = eventArgs.purchasedProduct;
        if (product == null)
        {
            Log.ErrorNullRef("Purchasing", "eventArgs.purchasedProduct", this);
            return PurchaseProcessingResult.Pending;
        }

        var receipt = RestTools.JsonToObject<UnityReceipt>(product.receipt);
        var payload = RestTools.JsonToObject<GoogleReceiptPayload>(receipt.Payload);
        var request = new GooglePurchaseRequest()
        {
            Receipt = payload.json,
            Signature = payload.signature,
        };

        LoginServer.Execute("VerifyReceipt/" + LoginServer.DevicePlatform, request,
            (res) =>
            {
                // The callback confirms the purchase whenever the server call returns, and it does
                // not look at the reply's content.
                OnVerified(eventArgs.purchasedProduct);
            });
        // Pending keeps the transaction open in the store until ConfirmPendingPurchase is called,
        // so it can be delivered again if verification never finishes.
        return PurchaseProcessingResult.Pending;
    }

    private void OnVerified(Product product)
    {
        Controller.ConfirmPendingPurchase(product);
        if (PurchaseComplete != null)
            PurchaseComplete();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Controller = controller;
        Extensions = extensions;
    }

    /// <summary>
    /// Returns the store's localized price text, or empty when the store is not initialized, the id
    /// is empty, or no product has that id.
    /// </summary>
    public string Cost(string productId)
    {
        if (Controller == null || string.IsNullOrEmpty(productId))
            return string.Empty;

        var product = Controller.products.all.FindFirstOrDefault(entry => entry.definition.id == productId);
        if (product == null)
            return string.Empty;

        return product.metadata.localizedPriceString;
    }

    /// <summary>
    /// Its field names must match the keys in the receipt payload JSON for the parser to fill them.
    /// </summary>
    private class GoogleReceiptPayload
    {
        public string json;
        public string signature;
    }

    private class UnityReceipt
    {
        public string Payload;
    }
}
