// Stands in for the game server: one upgrade of an account, as the client's DbUpgrade reads it.
using System;
using TrollsModel.Rules;

namespace GameServerStandIn
{
    public class AccountUpgrade
    {
        public UpgradeId _id;
        public int Level;
        public bool Started;
        public DateTime CollectableAt;
        public DateTime HarvestedAt;
        public int CurrencyAmount;
    }
}
