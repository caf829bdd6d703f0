// Stand-in for UnityEngine.Purchasing.Product (Unity IAP): a product of the store; receipt is set
// while a paid purchase is processed.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }
    }
}
