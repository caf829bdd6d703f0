// Stand-in for BestHTTP.HTTPMethods (BestHTTP plug-in).
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get
    }
}
