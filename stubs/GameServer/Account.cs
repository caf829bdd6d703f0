// Stands in for the game server: an account kept in memory, written out as the client's DbPlayer.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TrollsModel.Rules;

namespace GameServerStandIn
{
    public class Account
    {
        public string _id;
        public string AccountName;
        public string FacebookId;
        public string FacebookName;
        public string GameCenterId;
        public string GameCenterName;
        public string PlayGamesId;
        public string PlayGamesName;
        public string CurrentStageName;
        public string SaveGame;
        public List<AccountUpgrade> Upgrades = new List<AccountUpgrade>();
        public List<AccountCurrency> Currencies = new List<AccountCurrency>();
        public List<AccountAchievement> Achievements = new List<AccountAchievement>();
        public int Workers;
        /// <summary>The client's DbPlayerLeagueGroup: Id, Index, Tier.</summary>
        public JObject LeagueGroup;
        public int DailyGemsAmount;
        public DateTime DailyGemsCollectAt;
        public DateTime DailyGemsUntil;
        public DateTime Created;
        public DateTime Updated;

        /// <summary>The client's DbStage for the next battle: GoldReward, GemReward, SupplyReward, SupplyCost.</summary>
        [JsonIgnore] public JObject Stage;
        [JsonIgnore] public int LeagueScore;

        public AccountCurrency Currency(Currency currency)
        {
            var balance = Currencies.FirstOrDefault(c => c._id == currency);
            if (balance == null)
            {
                balance = new AccountCurrency { _id = currency };
                Currencies.Add(balance);
            }
            return balance;
        }

        public AccountUpgrade Upgrade(UpgradeId id)
        {
            var upgrade = Upgrades.FirstOrDefault(u => u._id == id);
            if (upgrade == null)
                throw new KeyNotFoundException("Unknown upgrade " + id);
            return upgrade;
        }

        /// <summary>
        /// Checks every cost first, so a refused purchase takes nothing.
        /// </summary>
        public void Take(params (Currency currency, int amount)[] costs)
        {
            foreach (var cost in costs.Where(c => Currency(c.currency).Amount < c.amount))
                throw new InvalidOperationException("Not enough " + cost.currency);
            foreach (var cost in costs)
                Currency(cost.currency).Amount -= cost.amount;
        }

        public AccountCurrency Give(Currency currency, int amount)
        {
            var balance = Currency(currency);
            balance.Amount += amount;
            balance.Gained += amount;
            return balance;
        }

        public string SocialId(string network)
        {
            switch (network)
            {
                case "Facebook": return FacebookId;
                case "GameCenter": return GameCenterId;
                case "PlayGames": return PlayGamesId;
            }
            throw new InvalidOperationException("Unknown social network " + network);
        }

        public void SetSocial(string network, string id, string name)
        {
            switch (network)
            {
                case "Facebook": FacebookId = id; FacebookName = name; break;
                case "GameCenter": GameCenterId = id; GameCenterName = name; break;
                case "PlayGames": PlayGamesId = id; PlayGamesName = name; break;
                default: throw new InvalidOperationException("Unknown social network " + network);
            }
        }
    }
}
