// Stand-in for Facebook.Unity.HttpMethod (Facebook SDK).
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET
    }
}
