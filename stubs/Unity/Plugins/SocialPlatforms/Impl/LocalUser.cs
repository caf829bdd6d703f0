// Stand-in for UnityEngine.SocialPlatforms.Impl.LocalUser (Unity social API). The game only imports
// its namespaces (HockeyAppUtil), so the class has no members.
namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser
    {
    }
}
