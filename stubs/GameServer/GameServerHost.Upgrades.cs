// Stands in for the game server: upgrades (start, speed-up, collect) and the mines' harvest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using TrollsModel.Rules;

namespace GameServerStandIn
{
    public partial class GameServerHost
    {
        private AccountUpgrade RequestedUpgrade(Account account, JObject request)
        {
            return account.Upgrade(request["UpgradeId"].ToObject<UpgradeId>());
        }

        /// <summary>
        /// The rule of the level an upgrade goes to: level L + 1 is entry L (level 0 → 1 unlocks).
        /// </summary>
        private UpgradeLevelRule NextLevel(AccountUpgrade upgrade)
        {
            var rule = rules.Upgrade(upgrade._id) ?? throw new KeyNotFoundException("No rule for upgrade " + upgrade._id);
            if (rule.Levels == null || upgrade.Level >= rule.Levels.Count)
                throw new InvalidOperationException(upgrade._id + " is at its last level");
            return rule.Levels[upgrade.Level];
        }

        /// <summary>
        /// Buildings (and the worker upgrade) need a free worker, held until the upgrade is collected.
        /// </summary>
        private bool BuiltByWorkers(AccountUpgrade upgrade)
        {
            var type = rules.Upgrade(upgrade._id)?.Type;
            return type == UpgradeType.Building || type == UpgradeType.Worker;
        }

        /// <summary>
        /// Takes the level's cost (its gems if it has any, else its gold) and, for a building, a free
        /// worker, once the required upgrade level is reached; a mine stops producing, keeping what
        /// it holds.
        /// </summary>
        private JToken StartUpgrade(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var upgrade = RequestedUpgrade(account, request);
            if (upgrade.Started)
                throw new InvalidOperationException(upgrade._id + " is already upgrading");
            var next = NextLevel(upgrade);
            if (!string.IsNullOrEmpty(next.RequiresUpgrade) && account.Upgrades.All(u => u._id.ToString() != next.RequiresUpgrade || u.Level < next.RequiresLevel))
                throw new InvalidOperationException(upgrade._id + " requires " + next.RequiresUpgrade + " level " + next.RequiresLevel);
            if (BuiltByWorkers(upgrade) && account.Upgrades.Count(u => u.Started && BuiltByWorkers(u)) >= account.Workers)
                throw new InvalidOperationException("No free worker");
            account.Take(next.GemCost > 0 ? new[] { (Currency.Gems, next.GemCost) } : GoldCoveredByGems(account, next.GoldCost));
            upgrade.CurrencyAmount = Accrued(upgrade);
            upgrade.HarvestedAt = Now;
            upgrade.Started = true;
            upgrade.CollectableAt = Now.AddSeconds(next.UpgradeTime);
            return PlayerResponse(account, true, true);
        }

        /// <summary>
        /// Finishes a running upgrade now for the gems its remaining time costs (none for a free
        /// speed-up level).
        /// </summary>
        private JToken SpeedUpUpgrade(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var upgrade = RequestedUpgrade(account, request);
            if (!upgrade.Started)
                throw new InvalidOperationException(upgrade._id + " is not upgrading");
            var seconds = (int)Math.Ceiling((upgrade.CollectableAt - Now).TotalSeconds);
            if (seconds > 0)
            {
                account.Take((Currency.Gems, NextLevel(upgrade).FreeSpeedup ? 0 : SecondsToGems(seconds)));
                upgrade.CollectableAt = Now;
            }
            return PlayerResponse(account, true, true);
        }

        private JToken CollectUpgrade(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var upgrade = RequestedUpgrade(account, request);
            if (!upgrade.Started || upgrade.CollectableAt > Now)
                throw new InvalidOperationException(upgrade._id + " is not completed");
            upgrade.Level++;
            upgrade.Started = false;
            upgrade.HarvestedAt = Now;
            return PlayerResponse(account, true, false);
        }

        /// <summary>
        /// Moves what the mine holds into the currency, up to the storage of the player's buildings;
        /// the rest stays in the mine and the reply says the storage is full.
        /// </summary>
        private JToken HarvestUpgrade(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var upgrade = RequestedUpgrade(account, request);
            var level = rules.BuildingLevel(upgrade);
            if (level == null || level.Currency == Currency.None || upgrade.Started)
                throw new InvalidOperationException(upgrade._id + " is not a producing mine");
            var amount = Accrued(upgrade);
            var balance = account.Currency(level.Currency);
            var room = level.Currency == Currency.Gems ? amount : Math.Max(0, Storage(account, level.Currency) - balance.Amount);
            var taken = Math.Min(amount, room);
            account.Give(level.Currency, taken).Gathered += taken;
            upgrade.CurrencyAmount = amount - taken;
            upgrade.HarvestedAt = Now;
            var response = PlayerResponse(account, true, true);
            response["Harvest"] = new JObject { ["currency"] = Json(level.Currency), ["amount"] = taken };
            if (taken < amount)
                response["Message"] = level.Currency == Currency.Gold ? "GoldStorageFull" : "SupplyStorageFull";
            return response;
        }

        /// <summary>
        /// What a mine holds now, as the client's Upgrade.HarvestAmount computes it: whole seconds
        /// since the last harvest times the rate, plus what it kept, up to its capacity.
        /// </summary>
        private int Accrued(AccountUpgrade upgrade)
        {
            var level = rules.BuildingLevel(upgrade);
            if (upgrade.Started || level == null || level.CurrencyCapacity == 0)
                return upgrade.CurrencyAmount;
            var seconds = (int)Math.Floor((Now - upgrade.HarvestedAt).TotalSeconds);
            var total = (int)Math.Floor(level.CurrencyPerSecond * seconds) + upgrade.CurrencyAmount;
            return Math.Max(0, Math.Min(total, level.CurrencyCapacity));
        }

        private int Storage(Account account, Currency currency)
        {
            return account.Upgrades.Select(rules.BuildingLevel)
                .Where(level => level != null && level.Storage != null && level.Storage.ContainsKey(currency))
                .Sum(level => level.Storage[currency]);
        }

        /// <summary>
        /// Gold the player lacks is paid in gems at the client's GemCost.GoldToGems price: its
        /// missing-currency panel shows that price and then repeats the action without a purchase.
        /// </summary>
        private (Currency, int)[] GoldCoveredByGems(Account account, int gold)
        {
            var missing = gold - account.Currency(Currency.Gold).Amount;
            return missing <= 0 ? new[] { (Currency.Gold, gold) } : new[] { (Currency.Gold, gold - missing), (Currency.Gems, GoldToGems(missing)) };
        }

        /// <summary>
        /// The client's GemCost.GoldToGems: a flat price up to the first limit, then linear between
        /// the limits, the last segment going on past the highest.
        /// </summary>
        private int GoldToGems(int gold)
        {
            var limits = rules.Settings?.GoldConversion?.PriceLimits ?? throw new InvalidOperationException("No GoldConversion in GameRules");
            if (gold <= limits[0].Limit)
                return limits[0].Price;
            for (var i = 1; i < limits.Count; i++)
                if (gold <= limits[i].Limit || i == limits.Count - 1)
                    return (limits[i].Price - limits[i - 1].Price) * (gold - limits[i - 1].Limit) / (limits[i].Limit - limits[i - 1].Limit) + limits[i - 1].Price;
            return 0;
        }

        /// <summary>
        /// The client's GemCost.SecondsToGems: linear between the per-minute, hour, day and week prices.
        /// </summary>
        private int SecondsToGems(int seconds)
        {
            var price = rules.Settings?.TimeConversion ?? throw new InvalidOperationException("No TimeConversion in GameRules");
            if (seconds <= 60)
                return price.GemsPerMinute;
            if (seconds <= 3600)
                return (price.GemsPerHour - price.GemsPerMinute) * (seconds - 60) / (3600 - 60) + price.GemsPerMinute;
            if (seconds <= 86400)
                return (price.GemsPerDay - price.GemsPerHour) * (seconds - 3600) / (86400 - 3600) + price.GemsPerHour;
            return (price.GemsPerWeek - price.GemsPerDay) * (seconds - 86400) / (604800 - 86400) + price.GemsPerDay;
        }
    }
}
