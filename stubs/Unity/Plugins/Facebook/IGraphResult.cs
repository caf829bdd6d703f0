// Stand-in for Facebook.Unity.IGraphResult (Facebook SDK): the answer of a Graph API call.
namespace Facebook.Unity
{
    public interface IGraphResult : IResult
    {
    }
}
