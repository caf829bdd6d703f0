// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): starts the FakeStore; the listener
// hears of it on a later frame.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            FakeStore.Initialize(listener, builder.Products);
        }
    }
}
