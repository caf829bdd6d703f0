// Stands in for the game server: offers, receipts, purchase log, promo codes, daily gems and
// achievement rewards.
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
        public readonly List<JObject> PurchaseLog = new List<JObject>();
        private readonly HashSet<string> claimedCodes = new HashSet<string>();
        private JArray offerTable;

        /// <summary>
        /// One DbOffer per OfferRule, with the rule's name as id and its product id; location,
        /// price and content come from the offer table entry of that name.
        /// </summary>
        private IEnumerable<JObject> Offers()
        {
            foreach (var rule in rules.Offers.Values)
            {
                var offer = (JObject)offerTable.FirstOrDefault(o => (string)o["Name"] == rule.Name)?.DeepClone() ?? new JObject();
                offer["_id"] = offer["Name"] = rule.Name;
                if (!string.IsNullOrEmpty(rule.ProductId))
                    offer["ProductId"] = rule.ProductId;
                foreach (var upgrade in offer["Content"]?["Upgrades"] ?? new JArray())
                    upgrade["_id"] = (int)upgrade["_id"].ToObject<UpgradeId>();
                yield return offer;
            }
        }

        private static Currency CurrencyOf(JToken token)
        {
            return token?.ToObject<Currency?>() ?? Currency.None;
        }

        /// <summary>
        /// The offers of the location; a minimum asks for offers giving at least that many gems.
        /// </summary>
        private JToken FindOffers(JObject request, HttpListenerRequest http)
        {
            Player(request);
            var location = (string)request["Location"];
            var minimumGems = (int?)request["MinimumGems"] ?? 0;
            return new JArray(Offers().Where(o => (string)o["Location"] == location
                && (minimumGems <= 0 || CurrencyOf(o["Content"]?["Currency"]) == Currency.Gems && (int)o["Content"]["Amount"] >= minimumGems)));
        }

        /// <summary>
        /// Takes the price and grants the content: currency, daily gems, upgrade levels, a worker.
        /// An offer with a product id is only sold through the store.
        /// </summary>
        private JToken PurchaseOffer(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var offer = Offers().FirstOrDefault(o => (string)o["_id"] == (string)request["Id"]) ?? throw new KeyNotFoundException("Unknown offer " + request["Id"]);
            if (!string.IsNullOrEmpty((string)offer["ProductId"]))
                throw new InvalidOperationException("Offer " + offer["_id"] + " is sold for real money");
            var price = CurrencyOf(offer["Currency"]);
            if (price != Currency.None)
                account.Take(price == Currency.Gold ? GoldCoveredByGems(account, (int?)offer["Amount"] ?? 0) : new[] { (price, (int?)offer["Amount"] ?? 0) });
            var content = offer["Content"] as JObject ?? new JObject();
            var currency = CurrencyOf(content["Currency"]);
            if (currency != Currency.None)
                account.Give(currency, (int)content["Amount"]).Purchased += (int)content["Amount"];
            if (((int?)content["DailyGemsAmount"] ?? 0) > 0)
            {
                account.DailyGemsAmount = (int)content["DailyGemsAmount"];
                account.DailyGemsCollectAt = Now;
                account.DailyGemsUntil = Now.AddDays((int?)content["DailyGemsDays"] ?? 0);
            }
            foreach (var level in content["Upgrades"] ?? new JArray())
            {
                var upgrade = account.Upgrade((UpgradeId)(int)level["_id"]);
                upgrade.Level = Math.Max(upgrade.Level, (int)level["Level"]);
            }
            if ((bool?)content["Worker"] == true)
                account.Workers++;
            var response = PlayerResponse(account, true, true);
            response["Workers"] = account.Workers;
            return response;
        }

        /// <summary>
        /// The stand-in cannot check a store's signature, so no receipt is valid: an error here,
        /// which leaves the client's purchase pending.
        /// </summary>
        private JToken VerifyGoogleReceipt(JObject request, HttpListenerRequest http)
        {
            throw new InvalidOperationException("Receipt not valid");
        }

        private JToken VerifyIosReceipt(JObject request, HttpListenerRequest http)
        {
            return new JObject { ["IsValid"] = false, ["Message"] = "Receipt not valid" };
        }

        private JToken LogPurchase(JObject request, HttpListenerRequest http)
        {
            PurchaseLog.Add(request);
            return new JObject();
        }

        /// <summary>
        /// GET ClaimCode?Code=: the code's gold, once per player, added to the account. The request
        /// names no player, so it is the PlayerId query value if given, else the player last seen.
        /// </summary>
        private JToken ClaimCode(JObject request, HttpListenerRequest http)
        {
            var code = PromoCodes.Keys.FirstOrDefault(c => string.Equals(c, http.QueryString["Code"], StringComparison.OrdinalIgnoreCase))
                ?? throw new KeyNotFoundException("Unknown code " + http.QueryString["Code"]);
            var playerId = http.QueryString["PlayerId"] ?? lastPlayerId;
            if (!claimedCodes.Add(playerId + "/" + code))
                throw new InvalidOperationException("Code " + code + " already claimed");
            if (playerId != null && Accounts.TryGetValue(playerId, out var account))
                account.Give(Currency.Gold, PromoCodes[code]);
            return new JObject { ["Gold"] = PromoCodes[code] };
        }

        /// <summary>
        /// Due once a day while the daily gems last.
        /// </summary>
        private JToken CollectDailyGems(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            if (account.DailyGemsAmount <= 0 || account.DailyGemsCollectAt > Now || account.DailyGemsUntil <= Now)
                throw new InvalidOperationException("No daily gems due");
            account.Give(Currency.Gems, account.DailyGemsAmount);
            account.DailyGemsCollectAt = Now.AddDays(1);
            var response = PlayerResponse(account, false, true);
            response["DailyGemsCollectAt"] = account.DailyGemsCollectAt;
            return response;
        }

        /// <summary>
        /// Grants the reward of the next uncollected level; the client judges the progress.
        /// </summary>
        private JToken CollectAchievement(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var id = (int)request["AchievementId"];
            var rule = rules.Achievements.Values.FirstOrDefault(r => r.DbId == id) ?? throw new KeyNotFoundException("Unknown achievement " + id);
            var collected = account.Achievements.FirstOrDefault(a => a._id == id);
            if (collected == null)
                account.Achievements.Add(collected = new AccountAchievement { _id = id });
            if (rule.Levels == null || collected.Level >= rule.Levels.Count)
                throw new InvalidOperationException("Achievement " + id + " has no level left to collect");
            var level = rule.Levels[collected.Level++];
            account.Give(Currency.Gems, level.Gems);
            account.Give(Currency.Gold, level.Gold);
            account.Give(Currency.Supply, level.Supply);
            var response = PlayerResponse(account, false, true);
            response["Achievements"] = Json(account.Achievements);
            return response;
        }
    }
}
