// Stands in for the game server: login, account selection, social links, name and save game.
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
        private static readonly string[] SocialNetworks = { "Facebook", "GameCenter", "PlayGames" };

        /// <summary>
        /// The account of the PlayerId plus every account holding one of the sent social ids; with
        /// none, a new account is made (under the sent PlayerId, if any) with the sent social ids.
        /// </summary>
        private JToken LoginPlayer(JObject request, HttpListenerRequest http)
        {
            var id = (string)request["PlayerId"];
            var found = new List<Account>();
            if (id != null && Accounts.TryGetValue(id, out var own))
                found.Add(own);
            foreach (var network in SocialNetworks)
            {
                var socialId = (string)request[network + "Id"];
                if (!string.IsNullOrEmpty(socialId))
                    found.AddRange(Accounts.Values.Where(a => a.SocialId(network) == socialId && !found.Contains(a)));
            }
            if (found.Count == 0)
            {
                var account = CreateAccount(string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString("N") : id);
                foreach (var network in SocialNetworks.Where(n => !string.IsNullOrEmpty((string)request[n + "Id"])))
                    account.SetSocial(network, (string)request[network + "Id"], null);
                found.Add(account);
            }
            lastPlayerId = found[0]._id;
            return AccountResponse(found);
        }

        private JObject AccountResponse(IEnumerable<Account> accounts)
        {
            return new JObject { ["Accounts"] = Json(accounts), ["Time"] = Now, ["RequiredClientVersion"] = RequiredClientVersion };
        }

        /// <summary>
        /// Every upgrade rule at its starting level, the starting currencies and workers.
        /// </summary>
        private Account CreateAccount(string id)
        {
            var now = Now;
            var account = new Account
            {
                _id = id,
                AccountName = "Player " + id.Substring(0, Math.Min(6, id.Length)),
                Workers = StartingWorkers,
                Created = now,
                Updated = now,
            };
            foreach (var rule in rules.Upgrades.Values)
                if (Enum.TryParse<UpgradeId>(rule.Name, out var upgradeId))
                    account.Upgrades.Add(new AccountUpgrade { _id = upgradeId, Level = rule.StartingLevel, CollectableAt = now, HarvestedAt = now });
            var starting = rules.Settings?.StartingCurrencies;
            if (starting == null || starting.Count == 0)
                starting = new Dictionary<Currency, int> { { Currency.Gold, StartingGold }, { Currency.Supply, StartingSupply }, { Currency.Gems, StartingGems } };
            foreach (var currency in starting)
                account.Currency(currency.Key).Amount = currency.Value;
            Accounts[id] = account;
            return account;
        }

        /// <summary>
        /// A social id already on another account is not linked: both accounts come back for the
        /// player to choose.
        /// </summary>
        private JToken ConnectSocialNetwork(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var network = (string)request["SocialNetwork"];
            var socialId = (string)request["SocialNetworkId"];
            if (string.IsNullOrEmpty(socialId))
                throw new InvalidOperationException("No SocialNetworkId");
            var others = Accounts.Values.Where(a => a != account && a.SocialId(network) == socialId).ToList();
            if (others.Count == 0)
                account.SetSocial(network, socialId, (string)request["SocialNetworkName"]);
            return AccountResponse(new[] { account }.Concat(others));
        }

        private JToken DisconnectSocialNetwork(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var network = (string)request["SocialNetwork"];
            if (account.SocialId(network) == (string)request["SocialNetworkId"])
                account.SetSocial(network, null, null);
            return new JObject();
        }

        private JToken SetAccountName(JObject request, HttpListenerRequest http)
        {
            Player(request).AccountName = (string)request["AccountName"];
            return new JObject();
        }

        private JToken SetSaveGame(JObject request, HttpListenerRequest http)
        {
            Player(request).SaveGame = (string)request["SaveGame"];
            return new JObject();
        }
    }
}
