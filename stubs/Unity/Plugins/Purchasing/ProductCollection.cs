// Stand-in for UnityEngine.Purchasing.ProductCollection (Unity IAP): the store's products.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] products)
        {
            all = products;
        }
    }
}
