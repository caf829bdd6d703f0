// Stand-in for Prime31.PlayGameServices (Prime31 Play Game Services plug-in): no Google Play account
// exists here, so the player is never signed in.
using UnityEngine;

namespace Prime31
{
    public static class PlayGameServices
    {
        public static bool isSignedIn()
        {
            return false;
        }

        public static void attemptSilentAuthentication()
        {
            Debug.Log("PlayGameServices: silent authentication failed, no Google Play account");
        }

        public static void signOut()
        {
            Debug.Log("PlayGameServices: signed out");
        }

        // The local player is unknown while signed out: its id is empty.
        public static PlayGamesPlayer getLocalPlayerInfo()
        {
            return new PlayGamesPlayer { playerId = string.Empty };
        }
    }
}
