// Stand-in for UnityEngine.Purchasing.IExtensionProvider (Unity IAP): the store-specific extensions;
// the game only keeps it.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
