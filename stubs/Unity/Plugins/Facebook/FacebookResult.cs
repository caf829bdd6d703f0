// Stand-in for the result classes of the Facebook SDK: a failed or cancelled answer. Its dictionary
// holds the error, as the Graph API's JSON answer does.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal class FacebookResult : ILoginResult, IGraphResult
    {
        public string Error { get; private set; }
        public bool Cancelled { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public AccessToken AccessToken { get { return null; } }

        // A null error means the user cancelled.
        internal static FacebookResult Failed(string error)
        {
            var result = new FacebookResult { Error = error, Cancelled = error == null, ResultDictionary = new Dictionary<string, object>() };
            if (error != null)
                result.ResultDictionary["error"] = new Dictionary<string, object> { { "message", error } };
            return result;
        }
    }
}
