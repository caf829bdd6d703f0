// Stand-in for BestHTTP.HTTPRequestStates (BestHTTP plug-in): where a request is in its life.
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        ConnectionTimedOut,
        TimedOut
    }
}
