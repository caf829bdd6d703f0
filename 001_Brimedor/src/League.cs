/*
 * Keeps the player's league group and a score-sorted player list. Join and Refresh post to the
 * server, and both replies go to OnServerUpdate. That handler first stores the player's group
 * entry on the account and then rebuilds the list. The order matters, because the rebuild reads
 * the stored index to mark which entry is the local player.
 */
using System.Collections.Generic;
using UnityEngine;

public class League : Singleton<League>
{
    private League()
    {
        SortedPlayerList = new List<LeaguePlayer>();
    }

    public DbLeagueGroup DbLeageGroup { get; private set; }
    public List<LeaguePlayer> SortedPlayerList { get; private set; }

    public void Join()
    {
        StartCoroutine(RestTools.Post<DbLeagueGroupResponse>("LeagueGroup/Join", ServerRequest.Default,
            OnServerUpdate));
    }

    /// <summary>
    /// Does nothing until the account has a league group with a non-empty id.
    /// </summary>
    public void Refresh()
    {
        var pl = Singleton<LoginServer>.Instance.Account.LeagueGroup;
        if (pl == null || string.IsNullOrEmpty(pl.Id))
            return;

        var req = new LeagueServerRequest() { LeagueGroupId = pl.Id };
        StartCoroutine(RestTools.Post<DbLeagueGroupResponse>("LeagueGroup/Get", req, OnServerUpdate));
    }

    /// <summary>
    /// An error string or a null reply leaves the account and the list unchanged.
    /// </summary>
    private void OnServerUpdate(string err, DbLeagueGroupResponse res)
    {
        if (!string.IsNullOrEmpty(err))
        {
            return;
        }

        if (res == null)
        {
            return;
        }

        if (res.PlayerLeagueGroup != null)
            Singleton<LoginServer>.Instance.Account.LeagueGroup = res.PlayerLeagueGroup;

        if (res.LeagueGroup != null)
            UpdateLeagueGroup(res.LeagueGroup);
    }

    private void UpdateLeagueGroup(DbLeagueGroup dbLeagueGroup)
    {
        var dbPlayerLeaugeGroup = Singleton<LoginServer>.Instance.Account.LeagueGroup;
        // The index refers to the server's player array, so "me" is marked before sorting reorders
        // the list; -1 marks no player.
        int myIndex = dbPlayerLeaugeGroup != null ? dbPlayerLeaugeGroup.Index : -1;

        DbLeageGroup = dbLeagueGroup;

        SortedPlayerList.Clear();
        for (var i = 0; i < DbLeageGroup.Players.Length; i++)
        {
            var p = DbLeageGroup.Players[i];
            var me = i == myIndex;
            SortedPlayerList.Add(new LeaguePlayer(p, me));
        }
        // Sorts by descending score: scores 10 and 30 put the 30 player first.
        SortedPlayerList.Sort((a, b) => b.Score - a.Score);
    }

    /// <summary>
    /// Wraps a server player record and exposes its score and name, plus whether it is the local
    /// player.
    /// </summary>
    public class LeaguePlayer
    {
        public LeaguePlayer(DbLeaguePlayer dbLeaguePlayer, bool me)
        {
            Me = me;
            DbLeaguePlayer = dbLeaguePlayer;
        }

        public bool Me { get; private set; }
        private DbLeaguePlayer DbLeaguePlayer { get; set; }
        public int Score
        {
            get { return DbLeaguePlayer.Score; }
        }

        public string AccountName
        {
            get { return DbLeaguePlayer.AccountName; }
        }
    }

    private class DbLeagueGroupResponse
    {
        public DbPlayerLeagueGroup PlayerLeagueGroup { get; set; }
        public DbLeagueGroup LeagueGroup { get; set; }
    }
}
