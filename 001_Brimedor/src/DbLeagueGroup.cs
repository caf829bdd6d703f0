/*
 * Server-side shape of a league group: its tier, end time, fill state and players with their
 * scores.
 */
using System;

public class DbLeagueGroup
{
	public string _id { get; set; }
	public int Tier { get; set; }
	public DateTime EndsAt { get; set; }
	public bool Full { get; set; }
	public int PlayerCount { get; set; }
	public DbLeaguePlayer[] Players { get; set; }
}
