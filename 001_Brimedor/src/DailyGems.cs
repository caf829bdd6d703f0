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
        // Collectable only while gems are waiting and the collect time has passed.
        return account.DailyGemsAmount > 0 && account.DailyGemsCollectAt < Clock.UtcNow && account.DailyGemsCollectAt < Clock.UtcNow;
    }

    public static void Collect()
    {
        LoginServer.Execute("Daily/CollectGems", ServerRequest.Default, OnDailyGemsCollected);
    }

    /// <summary>
    /// Fires on any server reply. The response is not read here.
    /// </summary>
    private static void OnDailyGemsCollected(PlayerResponse playerResponse)
    {
        if (DailyGemsCollected != null)
            DailyGemsCollected();
    }
}
