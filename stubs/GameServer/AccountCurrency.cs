// Stands in for the game server: one currency balance of an account (the client's ServerCurrency).
using TrollsModel.Rules;

namespace GameServerStandIn
{
    public class AccountCurrency
    {
        public Currency _id;
        public int Amount;
        /// <summary>Every amount added, of which Gathered came from mines and Purchased from offers.</summary>
        public int Gained;
        public int Gathered;
        public int Purchased;
    }
}
