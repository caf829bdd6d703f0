using System;
using TrollsModel.ShopRules;

public static class DailyGems
{
    public static int Amount
    {
        get
        {
            var account = Singleton<LoginServer>.Instance.Account;
            return account.DailyGemsAmount;
        }
    }

    public static event Action DailyGemsCollected;

    public static bool CanCollect()
    {
        var account = Singleton<LoginServer>.Instance.Account;
        // Collectable only while gems are waiting, the collect time has passed and the offer still
        // runs.
        return account.DailyGemsAmount > 0 && account.DailyGemsCollectAt < Clock.UtcNow && Clock.UtcNow < account.DailyGemsUntil;
    }

    public static void Collect()
    {
        LoginServer.Execute("Daily/CollectGems", ServerRequest.Default, OnDailyGemsCollected);
    }

    /// <summary>
    /// Fires on any server reply, which names when the next gems are due.
    /// </summary>
    private static void OnDailyGemsCollected(PlayerResponse playerResponse)
    {
        Singleton<LoginServer>.Instance.Account.DailyGemsCollectAt = playerResponse.DailyGemsCollectAt;
        if (DailyGemsCollected != null)
            DailyGemsCollected();
    }
}
