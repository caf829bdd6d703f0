// Stands in for the game server: a league group of players, written out as the client's DbLeagueGroup.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class LeagueGroup
    {
        public string Id;
        public int Tier;
        public DateTime EndsAt;
        public List<Account> Players = new List<Account>();

        public JObject ToJson(int size)
        {
            return new JObject
            {
                ["_id"] = Id,
                ["Tier"] = Tier,
                ["EndsAt"] = EndsAt,
                ["Full"] = Players.Count >= size,
                ["PlayerCount"] = Players.Count,
                ["Players"] = new JArray(Players.Select(p => new JObject { ["AccountName"] = p.AccountName, ["Score"] = p.LeagueScore })),
            };
        }
    }
}
