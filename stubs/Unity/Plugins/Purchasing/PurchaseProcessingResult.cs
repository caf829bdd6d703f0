// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult (Unity IAP): Pending keeps the purchase
// open until IStoreController.ConfirmPendingPurchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
