// Stand-in for UnityEngine.Purchasing.IStoreController (Unity IAP): the store's side.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }
}
