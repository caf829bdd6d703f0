/*
 * Server reply shapes: an empty base, and account replies with players, time and required client
 * version.
 */
using System;
using System.Collections.Generic;
public class ServerResponse
{
}
public class AccountResponse : ServerResponse
{
	public List<DbPlayer> Accounts;
	public DateTime Time;
	public string RequiredClientVersion;
}
