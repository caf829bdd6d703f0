// Stand-in for BestHTTP.HTTPRequest (BestHTTP plug-in): real HTTP through HttpClient. Send starts the
// request on a worker (a frame waits for it, as for WWW); callers poll State, which ends Finished
// (Response set, any status), Error (Exception set), ConnectionTimedOut or TimedOut. A failed
// connection is retried once unless DisableRetry.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    public class HTTPRequest
    {
        volatile HTTPRequestStates state = HTTPRequestStates.Initial;

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public TimeSpan Timeout { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public bool IsKeepAlive { get; set; }
        public bool DisableCache { get; set; }
        public bool DisableRetry { get; set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public HTTPRequestStates State
        {
            get { return state; }
        }

        public HTTPRequest(Uri uri)
        {
            Uri = uri;
            MethodType = HTTPMethods.Get;
            Timeout = TimeSpan.FromSeconds(60);
            ConnectTimeout = TimeSpan.FromSeconds(20);
            IsKeepAlive = true;
        }

        public HTTPRequest Send()
        {
            state = HTTPRequestStates.Queued;
            UnityEngine.EngineLoop.TrackPending(Task.Run(Run));
            return this;
        }

        async Task Run()
        {
            state = HTTPRequestStates.Processing;
            for (var attempt = 0; ; attempt++)
            {
                // Every request goes out as GET whatever MethodType holds, whereas BestHTTP sends
                // the method set there.
                using (var handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout })
                using (var client = new HttpClient(handler) { Timeout = Timeout })
                using (var message = new HttpRequestMessage(HttpMethod.Get, Uri))
                {
                    message.Headers.ConnectionClose = !IsKeepAlive;
                    // DisableCache here only asks the server for a fresh answer with a no-cache
                    // header; BestHTTP instead skips its own local response cache.
                    if (DisableCache)
                        message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                    try
                    {
                        using (var answer = await client.SendAsync(message))
                        {
                            Response = new HTTPResponse((int)answer.StatusCode, await answer.Content.ReadAsByteArrayAsync());
                        }
                        state = HTTPRequestStates.Finished;
                        return;
                    }
                    catch (TaskCanceledException e)
                    {
                        Exception = e;
                        state = HTTPRequestStates.TimedOut;
                        return;
                    }
                    catch (Exception e)
                    {
                        Exception = e;
                        if (DisableRetry || attempt > 0)
                        {
                            state = e.InnerException is TimeoutException ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
                            return;
                        }
                    }
                }
            }
        }
    }
}
