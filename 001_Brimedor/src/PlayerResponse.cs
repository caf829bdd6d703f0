/*
 * Data shapes for the player, stage and offer replies from the server. DbOfferContent derives a
 * CurrencyValue from its currency and amount, and sums its total gem worth. DbOffer counts as
 * premium when it has a product id.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
public class PlayerHarvest
{
	public Currency currency;
	public int amount;
}
public class DbStage
{
	public int GoldReward;
	public int GemReward;
	public int SupplyReward;
	public int SupplyCost;
}
public class DbOfferUpgrade
{
	public int _id;
	public int Level;
	public int GemValue;
}
public class DbOfferContent
{
	public Currency Currency { get; set; }
	public int Amount { get; set; }

	public CurrencyValue CurrencyValue
	{
		get
		{
			// Built fresh on each read from the current Currency and Amount.
			return new CurrencyValue(Currency, Amount);
		}
	}
	public int CurrencyGemValue { get; set; }
	public int DailyGemsDays { get; set; }
	public int DailyGemsAmount { get; set; }
	public List<DbOfferUpgrade> Upgrades { get; set; }
	public bool Worker { get; set; }
	public int WorkerGemValue { get; set; }
	public int TotalGemValue
	{
		get
		{
			// Sums the worker, currency and per-upgrade gem values; a null Upgrades list counts as
			// 0. For example, 5 + 20 + (3 + 7) = 35.
			return WorkerGemValue + CurrencyGemValue + (Upgrades != null ? Upgrades.Sum(upgrade => upgrade.GemValue) : 0);
		}
	}
}
public class DbOffer
{
	public string _id { get; set; }
	public string Name { get; set; }
	public Currency Currency { get; set; }
	public int Amount { get; set; }
	public string ProductId { get; set; }
	/// <summary>
	/// Set for any non-empty ProductId; null or empty means the offer is not premium.
	/// </summary>
	public bool Premium { get { return !string.IsNullOrEmpty(ProductId); } }
	public DbOfferContent Content { get; set; }
	public string Location { get; set; }
    public float Rebate { get; set; }
}
public class PlayerResponse : ServerResponse
{
	public List<DbUpgrade> Upgrades { get; set; }
	public List<ServerCurrency> Currencies { get; set; }
	public PlayerResponseCode Message { get; set; }
	public PlayerHarvest Harvest { get; set; }
	public List<DbAchievement> Achievements { get; set; }
	public DbStage Stage { get; set; }
	public int Workers { get; set; }
	public DbEvent Event { get; set; }
	public System.DateTime DailyGemsCollectAt { get; set; }
}
