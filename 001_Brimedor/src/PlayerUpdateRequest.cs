/*
 * Payload describing a player update: device, locale, stage, gold, queued game logs, recent errors
 * and client version. LoginServer's LocalPlayerUpdatedEvent pairs it with a DbPlayer.
 */
using System.Collections.Generic;

public class PlayerUpdateRequest
{
	public int Version;
	public string _id;
	public string DeviceToken;
	public string Language;
	public string CurrentStageName;
	public int Gold;
	public List<GameLogUpdate> GameLogs;
	public string DevicePlatform;
	public string DeviceManufacturer;
	public string DeviceModel;
	public string DeviceGeneration;
	public List<string> LastErrors;
	public string ClientVersion;
}
