// Stands in for the game server: the battle's supply cost and rewards, and the league groups.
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
        private readonly List<LeagueGroup> leagueGroups = new List<LeagueGroup>();

        /// <summary>
        /// The client's DbStage from the level reward table named (else "Default", else the first):
        /// its entry of the highest power level up to the given one, else its lowest.
        /// </summary>
        private JObject StageFor(string reward, int powerLevel, bool tutorial)
        {
            var rule = rules.LevelRewards.TryGetValue(reward) ?? rules.LevelRewards.Default ?? rules.LevelRewards.Values.FirstOrDefault();
            var entries = (rule?.Entries ?? new List<LevelRewardEntryRule>()).OrderBy(e => e.PowerLevel).ToList();
            var entry = entries.LastOrDefault(e => e.PowerLevel <= powerLevel) ?? entries.FirstOrDefault();
            return new JObject
            {
                ["GoldReward"] = entry?.GoldReward ?? 0,
                ["GemReward"] = 0,
                ["SupplyReward"] = 0,
                ["SupplyCost"] = tutorial ? 0 : entry?.SupplyCost ?? 0,
            };
        }

        /// <summary>
        /// SelectStageRequest: the level the next battle is fought on, with its reward table and
        /// power level.
        /// </summary>
        private JToken SelectStage(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            account.CurrentStageName = (string)request["Name"];
            account.Stage = StageFor((string)request["Reward"], (int?)request["PowerLevel"] ?? 0, (bool?)request["Tutorial"] ?? false);
            return new JObject { ["Stage"] = account.Stage };
        }

        private JToken StartStage(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            account.Stage = account.Stage ?? StageFor(null, 0, false);
            account.Take((Currency.Supply, (int)account.Stage["SupplyCost"]));
            var response = PlayerResponse(account, false, true);
            response["Stage"] = account.Stage;
            return response;
        }

        /// <summary>
        /// Sent on a victory: grants the stage's rewards and counts a win for the league score.
        /// </summary>
        private JToken EndStage(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            account.Stage = account.Stage ?? StageFor(null, 0, false);
            account.Give(Currency.Gold, (int)account.Stage["GoldReward"]);
            account.Give(Currency.Gems, (int)account.Stage["GemReward"]);
            account.Give(Currency.Supply, (int)account.Stage["SupplyReward"]);
            account.LeagueScore++;
            var response = PlayerResponse(account, false, true);
            response["Stage"] = account.Stage;
            return response;
        }

        /// <summary>
        /// Keeps the player's running group, else puts them in the first running group with room,
        /// else in a new one; the score starts again in a new group.
        /// </summary>
        private JToken JoinLeagueGroup(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var group = leagueGroups.FirstOrDefault(g => g.Players.Contains(account) && g.EndsAt > Now);
            if (group == null)
            {
                group = leagueGroups.FirstOrDefault(g => g.Players.Count < LeagueGroupSize && g.EndsAt > Now);
                if (group == null)
                    leagueGroups.Add(group = new LeagueGroup { Id = "league-" + (leagueGroups.Count + 1), Tier = 1, EndsAt = Now.AddDays(LeagueDays) });
                group.Players.Add(account);
                account.LeagueScore = 0;
                account.LeagueGroup = new JObject { ["Id"] = group.Id, ["Index"] = group.Players.Count - 1, ["Tier"] = group.Tier };
            }
            return new JObject { ["PlayerLeagueGroup"] = account.LeagueGroup, ["LeagueGroup"] = group.ToJson(LeagueGroupSize) };
        }

        private JToken GetLeagueGroup(JObject request, HttpListenerRequest http)
        {
            var account = Player(request);
            var group = leagueGroups.FirstOrDefault(g => g.Id == (string)request["LeagueGroupId"]) ?? throw new KeyNotFoundException("Unknown league group " + request["LeagueGroupId"]);
            return new JObject { ["PlayerLeagueGroup"] = account.LeagueGroup, ["LeagueGroup"] = group.ToJson(LeagueGroupSize) };
        }
    }
}
