// Stand-in for Facebook.Unity.AccessToken (Facebook SDK): the token of the logged-in user; null here.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
    }
}
