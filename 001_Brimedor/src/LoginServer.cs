/*
 * Handles player login and later account updates against the game server. LoginPlayer posts the
 * device's social ids and client version. The response sets the shared clock and may force an
 * update popup. Otherwise it selects the single account or sends several to the account selection
 * scene. SelectAccount loads the account's upgrades, currencies, workers, save game and
 * achievements into the game systems, then sets LoggedIn and raises LoggedInEvent. Execute is the
 * shared path for later player requests and applies whichever parts of the PlayerResponse are
 * present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor;
using TrollsModel;
using UnityEngine;
using Version = System.Version;

public class LoginServer : ServiceSingleton<LoginServer>
{
	protected override void InitializeService()
	{
		// Stage is static, so creating the service resets it for every caller.
		Stage = new DbStage();
	}

	public static bool LoggedIn { get; private set; }
	public DbPlayer Account { get; private set; }
	public static DbStage Stage { get; private set; }

	public Action<DbPlayer, PlayerUpdateRequest> LocalPlayerUpdatedEvent;
	public Action LoginFailedEvent;
	public Action<DbPlayer> LoggedInEvent;

	private PlayerLoginRequest CreatePlayerLoginRequest()
	{
		var request = new PlayerLoginRequest
		{
			ClientVersion = ClientVersion.CurrentString,
			FacebookId = SocialUtil.FacebookId,
			GameCenterId = SocialUtil.GameCenterId,
			PlayGamesId = SocialUtil.PlayGamesId,
		};
		return request;
	}

	public IEnumerator LoginPlayer()
	{
		var req = CreatePlayerLoginRequest();
		// Must be run as a coroutine; the result is handled in NotifyPlayerLoggedIn.
		yield return RestTools.Post<AccountResponse>("LoginPlayer", req, NotifyPlayerLoggedIn);
	}

	public static string DevicePlatform => "Google";

	string DeviceManufacturer => AndroidModelInfo.Instance.Manufacturer;
	string DeviceModel => AndroidModelInfo.Instance.Model;

	string DeviceGeneration => null;

	void NotifyPlayerLoggedIn(string error, AccountResponse res)
	{
		// An error, a missing response or zero accounts raises LoginFailedEvent and ends the
		// login.
		if (!string.IsNullOrEmpty(error) || res == null || res.Accounts == null || res.Accounts.Count == 0)
		{
			if (LoginFailedEvent != null)
				LoginFailedEvent();
			return;
		}

		// The server time is applied before anything else, so any time checks triggered during
		// login use it.
		Clock.UtcNow = res.Time;

		// The Version constructor throws on a null or malformed string. For example, required
		// "1.4.0" against current "1.3.9" compares greater than 0, so the update popup shows and
		// LoggedIn stays false.
		var requiredVersion = new Version(res.RequiredClientVersion);
		var thisVersion = ClientVersion.Current;
		if (requiredVersion.CompareTo(thisVersion) > 0)
		{
			AnalyticsService.LogEvent("ClientUpdateForced");
			ShowVersionPopup(res.RequiredClientVersion);
			return;
		}
		AnalyticsService.LogEvent("LoggedIn");

		if (res.Accounts.Count == 1)
		{
			SelectAccount(res.Accounts[0]);
		}
		else
		{
			NotifyMultipleAccounts(res);
		}
	}

	private void OnNewVersion(string version)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimedorgames.trolls2");
		// After opening the store page, the popup is shown again, so the player stays on it.
		ShowVersionPopup(version);
	}

	private void ShowVersionPopup(string version)
	{
		PopupService.Instance.ShowSystemPopup("VERSION_DIALOG_TITLE", "VERSION_DIALOG_DESC", s => OnNewVersion(version), "VERSION_DIALOG_BUTTON");
	}

	public void SelectAccount(DbPlayer player)
	{
		Account = player;

		// Game systems are filled from the account before PlayerId is stored and before
		// LoggedInEvent is raised, so listeners see loaded data.
		Upgrades.UpdateFromDb(Account.Upgrades, DbEvent.None);
		Currencies.UpdateCurrencies(Account.Currencies);
		Upgrades.UpdateWorkersFromDb(Account.Workers);

		// Every ServerRequest reads PlayerId from here, so requests built before this line carry
		// no account id.
		LoginSettings.PlayerId = player._id;

		try
		{
			// A corrupt save game is only logged; login continues with the rest of the account.
			GameProgress.Instance.Load(Account.SaveGame);
		}
		catch (Exception e)
		{
			Log.Error(typeof(GameServer).Name, ErrorCode.Serialization, "Unable to load save game from account: " + e,
				this);
		}

		Achievements.UpdateFromServer(Account.Achievements, true);

		// Only the id is passed, so Flurry receives no age or gender from login.
		AnalyticsService.UpdateUser(player._id);
		LoggedIn = true;

		if (LoggedInEvent != null)
			LoggedInEvent(player);
	}

	public static string AccountName
	{
		get
		{
			// Returns "Unknown" when there is no service instance or no selected account.
			if (!LoginServer.HasInstance())
				return "Unknown";

			var s = LoginServer.Instance;
			return s.Account != null ? s.Account.AccountName : "Unknown";
		}
	}

	private void NotifyMultipleAccounts(AccountResponse res)
	{
		SceneService.LoadAccountSelection(this, res.Accounts);
	}

	public void LinkSocialNetwork(string socialNetwork, string socialNetworkId, string socialNetworkName)
	{
		var request = new LinkSocialNetworkRequest
		{
			SocialNetwork = socialNetwork,
			SocialNetworkId = socialNetworkId,
			SocialNetworkName = socialNetworkName
		};

		StartCoroutine(RestTools.Post<AccountResponse>("ConnectSocialNetwork", request, OnSocialNetworkLinked));
	}

	public void UnlinkSocialNetwork(string socialNetwork, string socialNetworkId)
	{
		var request = new UnlinkSocialNetworkRequest
		{
			SocialNetwork = socialNetwork,
			SocialNetworkId = socialNetworkId
		};

		StartCoroutine(RestTools.Post<ServerResponse>("DisconnectSocialNetwork", request, OnSocialNetworkUnlinked));
	}

	private void OnSocialNetworkLinked(string err, AccountResponse res)
	{
		if (err != null)
			return;

		// Two or more accounts send the player to account selection. A single account leaves the
		// current session unchanged.
		if (res.Accounts.Count >= 2)
		{
			NotifyMultipleAccounts(res);
		}
	}

	private void OnSocialNetworkUnlinked(string err, ServerResponse res)
	{
		if (err != null)
			return;
	}

	public void SetAccountName(string accountName)
	{
		var request = new SetAccountNameRequest
		{
			AccountName = accountName
		};

		Execute("SetAccountName", request);
	}

	public void UploadSaveGame(string base64EncodedSaveGame)
	{
		var request = new UploadSaveGameRequest
		{
			SaveGame = base64EncodedSaveGame
		};

		Execute("SetSaveGame", request);
	}

	/// <summary>
	/// Static, but the request runs as a coroutine on the singleton instance, so the service must
	/// exist. Results go through OnPlayerUpdateReceived.
	/// </summary>
	public static void Execute(string path, object req, Action<PlayerResponse> callback = null)
	{
		LoginServer.Instance.StartCoroutine(
			RestTools.Post<PlayerResponse>(path, req, (err, response) => OnPlayerUpdateReceived(err, response, callback)));
	}

	public static void OnPlayerUpdateReceived(string err, PlayerResponse response,
		Action<PlayerResponse> callback = null)
	{
		// On an error or a null response, nothing is applied and the callback is never invoked.
		if (!string.IsNullOrEmpty(err) || response == null)
			return;

		// Only non-empty lists are applied, so an empty list from the server does not clear local
		// data.
		if (response.Upgrades != null && response.Upgrades.Count > 0)
		{
			Upgrades.UpdateFromDb(response.Upgrades, response.Event);
		}

		if (response.Currencies != null && response.Currencies.Count > 0)
		{
			Currencies.UpdateCurrencies(response.Currencies);
		}

		if (response.Achievements != null && response.Achievements.Count > 0)
		{
			Achievements.UpdateFromServer(response.Achievements);
		}

		if (response.Message != PlayerResponseCode.None)
		{
			ProcessServerMessage(response);
		}

		if (response.Stage != null)
		{
			Stage = response.Stage;
		}
		
		// Worker counts of 0 or 1 are ignored; only values above 1 update the local count.
		if (response.Workers > 1)
		{
			Upgrades.UpdateWorkersFromDb(response.Workers);
		}
		
		if (callback != null)
			callback(response);
	}

	/// <summary>
	/// Only the two storage-full codes show a banner; any other code is ignored.
	/// </summary>
	private static void ProcessServerMessage(PlayerResponse response)
	{
		switch (response.Message)
		{
			case PlayerResponseCode.GoldStorageFull:
				PopupService.Instance.ShowBannerPopup("MAX_RESOURCE_GOLD");
				break;
			case PlayerResponseCode.SupplyStorageFull:
				PopupService.Instance.ShowBannerPopup("MAX_RESOURCE_SUPPLY");
				break;
		}
	}
}
