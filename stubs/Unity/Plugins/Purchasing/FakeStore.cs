// Stand-in for the app store behind Unity IAP (billing stand-in). It registers the products it is
// initialized with and answers every InitiatePurchase unpaid: OnPurchaseFailed(product,
// PaymentDeclined), on a later frame.
// Test-only pay hook: FakeStore.CompleteNextPurchaseForTest(receipt) makes the next purchase paid: the
// product gets that receipt (Unity's receipt JSON) and the listener's ProcessPurchase is called
// instead; a Pending result stays open until ConfirmPendingPurchase. The game must never call it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class FakeStore : IStoreController, IExtensionProvider
    {
        static string nextPurchaseReceipt;

        readonly IStoreListener listener;
        readonly List<Product> pendingPurchases = new List<Product>();

        public ProductCollection products { get; private set; }

        FakeStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d)).ToArray());
        }

        public static void CompleteNextPurchaseForTest(string receipt)
        {
            nextPurchaseReceipt = receipt;
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            var store = new FakeStore(listener, definitions);
            Debug.Log("FakeStore: " + definitions.Count + " products registered");
            PluginCallbacks.NextFrame(() =>
            {
                if (definitions.Count == 0)
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else
                    listener.OnInitialized(store, store);
            });
        }

        public void InitiatePurchase(string productId)
        {
            var product = products.all.FirstOrDefault(p => p.definition.id == productId);
            var receipt = nextPurchaseReceipt;
            nextPurchaseReceipt = null;
            if (product == null || receipt == null)
            {
                var reason = product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined;
                Debug.Log("FakeStore: purchase of " + productId + " failed: " + reason);
                PluginCallbacks.NextFrame(() => listener.OnPurchaseFailed(product, reason));
                return;
            }
            Debug.Log("FakeStore: purchase of " + productId + " paid (test)");
            PluginCallbacks.NextFrame(() =>
            {
                product.receipt = receipt;
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                    pendingPurchases.Add(product);
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (pendingPurchases.Remove(product))
                Debug.Log("FakeStore: purchase of " + product.definition.id + " confirmed");
        }
    }
}
