/*
 * Collects and measures the currency that buildings produce and store. HarvestAll walks the
 * unlocked upgrade rules and harvests each one whose current level rule mines the requested
 * currency, with HarvestUpgrade sending the server request; CanHarvest totals matching amounts
 * without any request. The IsCurrencyMine and IsCurrencyStorage checks read each upgrade's current
 * level rule, and Storage adds up per-currency capacity across current building levels.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using System.Linq;
using TrollsModel;

public class Harvest : Singleton<Harvest> {
    /// <summary>
    /// Returns the locally held harvest amount at once; the server call, with the optional
    /// callback, is sent only when that amount is positive, so a zero amount makes no request and
    /// the callback is never invoked from here.
    /// </summary>
    public CurrencyValue HarvestUpgrade(Upgrade upgrade, System.Action<PlayerResponse> callback = null) {

        var currency = upgrade.HarvestAmount;

        if (currency.Value > 0) {
            // Contact server, harvest upgrade
            LoginServer.Execute("Upgrades/Harvest", new UpgradeRequest {
                UpgradeId = upgrade.Id
            }, callback);
        }
        return currency;
    }

    /// <summary>
    /// Counts a building only when its level rule mines the currency and its pending harvest is of
    /// that same currency. Example: two gold mines holding 40 and 25 give 65.
    /// </summary>
    public int CanHarvest(TrollsModel.Rules.Currency count) {
        int amount = 0;
        var unlockedBuildingRules = Brimedor.BuildingService.Instance.Unlocked.ToList();

        foreach (var unlockedBuildingRule in unlockedBuildingRules) {
            
            var upgrade = Upgrades.Instance.Upgrade(unlockedBuildingRule.Name);
            var levelRule = Brimedor.BuildingService.GetCurrentBuildingLevelRule(unlockedBuildingRule, upgrade);

            if (levelRule != null && levelRule.Currency == count) {
                //add to total amount
                var harvestResource = upgrade.HarvestAmount;
                if (harvestResource.Type == count) {
                    amount += harvestResource.Value;
                }

            };
        }


        return amount;
    }

    public int HarvestAll(TrollsModel.Rules.Currency type) {
        int total = 0;
        var unlockedIds = Brimedor.BuildingService.Instance.UnlockedUpgradeRules;

        foreach (var unlockedId in unlockedIds) {
            // get upgrade
            var upgrade = Upgrades.Instance.Upgrade(unlockedId);
            if (upgrade == null)
            {
                Log.Error("BuildingService", ErrorCode.RULE_NOT_FOUND, "Unable to find upgrade for '" + unlockedId.Name + "'");
            }
            else if (IsCurrencyMine(upgrade, type))
            {
                // The total is built from the locally known amounts returned before any server
                // reply.
                var earned = Harvest.Instance.HarvestUpgrade(upgrade);
                total += earned.Value;
            }
        }

        return total;
    }

    public bool IsMineFull(Upgrade upgrade)
    {
        // A mine is full once its pending harvest reaches its level's capacity; buildings that
        // mine NONE are never full. Example: capacity 100 and pending 100 give true.
        var levelRule = Brimedor.BuildingService.LevelRule(upgrade);

        return levelRule != null &&
                levelRule.Currency != TrollsModel.Rules.Currency.NONE &&
                    upgrade.HarvestAmount.Value >= levelRule.CurrencyCapacity;
    }

    public bool IsCurrencyMine(Upgrade upgrade)
    {
        if(upgrade == null)
        {
            Log.ErrorNullRef("BuildingService", "upgrade");
            return false;
        }

        var levelRule = Brimedor.BuildingService.LevelRule(upgrade);

        return (levelRule != null && levelRule.Currency != TrollsModel.Rules.Currency.NONE);
    }

    /// <summary>
    /// Unlike the one-argument form this matches a single currency, so passing NONE matches
    /// buildings that mine nothing.
    /// </summary>
    public bool IsCurrencyMine(Upgrade upgrade, TrollsModel.Rules.Currency currency)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("BuildingService", "upgrade");
            return false;
        }

        var levelRule = Brimedor.BuildingService.LevelRule(upgrade);

        return (levelRule != null && levelRule.Currency == currency);
    }

    public bool IsCurrencyStorage(Upgrade upgrade)
    {
        if (upgrade == null)
        {
            Log.ErrorNullRef("BuildingService", "upgrade");
            return false;
        }

        var levelRule = Brimedor.BuildingService.LevelRule(upgrade);

        return (levelRule != null && levelRule.Storage != null && levelRule.Storage.Count > 0);
    }

    public bool IsCurrencyStorage(Upgrade upgrade, TrollsModel.Rules.Currency currency)
    {        
        if (upgrade == null)
        {
            Log.ErrorNullRef("BuildingService", "upgrade");
            return false;
        }

        var levelRule = Brimedor.BuildingService.LevelRule(upgrade);

        // True only when the current level stores something and the requested currency is among
        // its storage keys.
        return (levelRule != null && levelRule.Storage != null && levelRule.Storage.Count > 0 && levelRule.Storage.Keys.Any(currencyEntry => currencyEntry == currency));
    }

    public int Storage(TrollsModel.Rules.Currency currency) {


        // Diamonds have no storage cap, reported as int.MaxValue.
        if (currency == TrollsModel.Rules.Currency.DIAMOND) {
            return int.MaxValue;
        }

        var storageAmounts = StorageAmounts(currency);

        return storageAmounts.FindSum();
    }


    /// <summary>
    /// Takes each current building level that has a storage table and reads its entry for the
    /// currency; levels without storage are skipped.
    /// </summary>
    private List<int> StorageAmounts(TrollsModel.Rules.Currency currency) {
        return Brimedor.BuildingService.Instance.CurrentBuildingLevelRules
            .Select(buildingLevelRule => buildingLevelRule.Storage)
            .Where(storage => storage != null)
            .Select(storage => storage.TryGetValue(currency))
            .ToList();                    
    }
}
