// Stand-in for the P31RestKit namespace (Prime31 REST kit): the game only has a using of it.
namespace P31RestKit
{
    internal static class Namespace
    {
    }
}
