// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs (Unity IAP): a paid purchase to process.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }
}
