/*
 * Player account record as the server returns it. It holds social-network ids, the save game,
 * upgrades, currencies, achievements, invites, league membership and daily gem timing.
 * LoginServer.SelectAccount passes its lists, worker count and save game to the game systems.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Rules;

public class DbPlayer
{
	public string _id;
	public int __v;

	public string AccountName;
	public string FacebookId;
	public string FacebookName;
	public string GameCenterId;
	public string GameCenterName;
	public string PlayGamesId;
	public string PlayGamesName;

	public string CurrentStageName;
	public string DeviceToken;
	/// <summary>
	/// Stored as a single string and handed to GameProgress.Load when the account is selected.
	/// </summary>
	public string SaveGame;

	public float Elo;

	public class InviteData
	{
		public string _id;
		public string FacebookId;
		public string FacebookName;
		public bool RewardReceived;
		public System.DateTime Created;
	}

	public InviteData[] Invites;

	public List<DbUpgrade> Upgrades;
	public List<ServerCurrency> Currencies;
	public List<DbAchievement> Achievements;

	public int Workers;

	public DbPlayerLeagueGroup LeagueGroup;

	public int DailyGemsAmount;

	public DateTime DailyGemsCollectAt;

	public DateTime DailyGemsUntil;

	public DateTime Created;

	public DateTime Updated;

	public override string ToString()
	{
		// Renders the whole record as pretty-printed JSON for logging.
		return RestTools.ToPrettyJson(this, 3);
	}
}
