/*
 * Returns the current player's ID on each social platform as a string, looking up Facebook and
 * Play Games when read and giving empty for the rest.
 */
using Prime31;
using Facebook.Unity;

public static class SocialUtil
{
	public static string FacebookId
	{
		get
		{
			if (FB.IsInitialized && FB.IsLoggedIn)
			{
				AccessToken accToken = AccessToken.CurrentAccessToken;
				if (accToken == null)
				{
					return string.Empty;
				}

				string accID = accToken.UserId;
				// A null or empty UserId becomes string.Empty, matching the logged-out case, so
				// callers need only an emptiness check.
				return string.IsNullOrEmpty(accID) ? string.Empty : accID;
			}
			else
			{
				return string.Empty;
			}
		}
	}

	public static string AppStoreId
	{
		get
		{
			return string.Empty;
		}
	}

	public static string GameCenterId
	{
		get
		{
			return string.Empty;
		}
	}

	public static string PlayGamesId
	{
		get
		{
			return PlayGameServices.getLocalPlayerInfo().playerId;
		}
	}
}
