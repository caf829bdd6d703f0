/*
 * The server debug tab. Its text inputs write the server address and social ids into DebugSettings
 * and set the LoginServer account name. Its buttons link or unlink Facebook, Game Center and Play
 * Games accounts with LoginServer. The Facebook path chains a login, a Graph API request, the
 * link, and the analytics age and gender calls.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Brimedor.Debug {
	public class DebugServerPanel : AbstractDebugComponentPanel<DebugServerPanel> {
		protected override void CreateComponents() {
			// The current settings values prefill each input, so the panel shows what is already
			// in effect.
			AddInput("Server", OnServerChanged, Singleton<DebugSettings>.Instance.ServerAddress, true);
			AddInput("Account name", OnAccountNameChanged, LoginServer.AccountName, true);
			AddButton("Facebook", "Login", OnLoginToFacebook);
			AddButton("Facebook", "Logout", OnLogoutFromFacebook);
			AddInput("GameCenter id", OnGameCenterIdChanged, Singleton<DebugSettings>.Instance.GameCenterId, true);
			AddButton("GameCenter", "Link", OnLoginToGameCenter);
			AddButton("GameCenter", "Unlink", OnLogoutFromGameCenter);
			AddInput("PlayGames id", OnPlayGamesIdChanged, Singleton<DebugSettings>.Instance.PlayGamesId, true);
			AddButton("PlayGames", "Link", OnLoginToPlayGames);
			AddButton("PlayGames", "Unlink", OnLogoutFromPlayGames);
		}

		private void OnAccountNameChanged(string accountName) {
			Singleton<LoginServer>.Instance.SetAccountName(accountName);
		}

		private void OnClearAccountId() {
		}

		private void OnLoginToFacebook() {
			FB.LogInWithReadPermissions(null, result => {
				// Runs inside the login callback, so the Graph request follows the login attempt.
				// It asks only for id, first_name, age_range and gender.
				FB.API("/me?fields=id,first_name,age_range,gender", HttpMethod.GET, graphResult => {
					var json = graphResult.ResultDictionary;

                    var id = json.TryGetValue("id");
                    // Missing fields become null instead of throwing, and LinkSocialNetwork
                    // receives those nulls.
                    var idString = id == null ? null : id.ToString();

                    var firstName = json.TryGetValue("first_name");
                    var name = firstName == null ? null : firstName.ToString();

					Singleton<LoginServer>.Instance.LinkSocialNetwork("Facebook", idString, name);

					Dictionary<string, object> ageRange;
					int ageMin;
				    // Age is set only when age_range exists and contains an int "min". Gender is
				    // always passed on, null when absent.
				    if (json.TryGetValue("age_range", out ageRange) &&
				        ageRange.TryGetValue("min", out ageMin))
				    {
				        AnalyticsService.SetAge(ageMin);
				    }

				    object objGender = json.TryGetValue("gender");
                    string gender = objGender == null ? null : objGender.ToString();
				    AnalyticsService.SetGender(gender);
                });
            });
		}

		private void OnLogoutFromFacebook() {
			// The user id is read from the current access token before FB.LogOut ends the session.
			Singleton<LoginServer>.Instance.UnlinkSocialNetwork("Facebook", AccessToken.CurrentAccessToken.UserId);
			FB.LogOut();
		}

		private void OnLoginToGameCenter() {
			// The id is the one typed into DebugSettings. The display name is the account name
			// with "(DGC)" appended, which marks it as a debug link.
			Singleton<LoginServer>.Instance.LinkSocialNetwork("GameCenter", Singleton<DebugSettings>.Instance.GameCenterId, Singleton<LoginServer>.Instance.Account.AccountName + "(DGC)");
		}

		private void OnLogoutFromGameCenter() {
			Singleton<LoginServer>.Instance.UnlinkSocialNetwork("GameCenter", Singleton<DebugSettings>.Instance.GameCenterId);
		}

		private void OnLoginToPlayGames() {
			// Silent authentication is only started here. The link that follows uses the typed
			// PlayGames id and the "(DPG)" suffix, not an id from the service.
			if (!PlayGameServices.isSignedIn())
				PlayGameServices.attemptSilentAuthentication();
			Singleton<LoginServer>.Instance.LinkSocialNetwork("PlayGames", Singleton<DebugSettings>.Instance.PlayGamesId, Singleton<LoginServer>.Instance.Account.AccountName + "(DPG)");
		}

		private void OnLogoutFromPlayGames() {
			PlayGameServices.signOut();
			Singleton<LoginServer>.Instance.UnlinkSocialNetwork("PlayGames", Singleton<DebugSettings>.Instance.PlayGamesId);
		}

		private void OnGameCenterIdChanged(string gameCenterId) {
			Singleton<DebugSettings>.Instance.GameCenterId = gameCenterId;
		}

		private void OnPlayGamesIdChanged(string playGamesId) {
			Singleton<DebugSettings>.Instance.PlayGamesId = playGamesId;
		}

		private void OnServerToggled(bool b) {
		}

		private void OnServerChanged(string s) {
			Singleton<DebugSettings>.Instance.ServerAddress = s;
		}
	}
}
