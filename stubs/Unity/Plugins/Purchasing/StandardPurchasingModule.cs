// Stand-in for UnityEngine.Purchasing.StandardPurchasingModule (Unity IAP): the store module, here
// always the FakeStore.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }
}
