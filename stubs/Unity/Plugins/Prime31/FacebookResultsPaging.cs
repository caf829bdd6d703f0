// Stand-in for Prime31.FacebookResultsPaging (Prime31 social plug-in): the paging part of a Graph API
// list answer; the game only declares a field of it.
namespace Prime31
{
    public class FacebookResultsPaging
    {
    }
}
