// Stand-in for UnityEngine.Purchasing.ProductMetadata (Unity IAP): what the store says about a
// product; the stand-in store has no price list, so the price text is empty.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; } = string.Empty;
    }
}
