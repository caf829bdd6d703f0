// Stands in for the game server: the collected level of one achievement (the client's DbAchievement).
namespace GameServerStandIn
{
    public class AccountAchievement
    {
        public int _id;
        public int Level;
    }
}
