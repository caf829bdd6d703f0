// Stand-in for Facebook.Unity.ILoginResult (Facebook SDK): the answer of a login.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
