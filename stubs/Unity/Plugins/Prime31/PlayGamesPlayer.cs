// Stand-in for the player info of Prime31's Play Game Services plug-in.
namespace Prime31
{
    public class PlayGamesPlayer
    {
        public string playerId;
    }
}
