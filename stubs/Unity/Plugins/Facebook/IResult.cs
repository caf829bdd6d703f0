// Stand-in for Facebook.Unity.IResult (Facebook SDK): the answer of an SDK call.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
}
