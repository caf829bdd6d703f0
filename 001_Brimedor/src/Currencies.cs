using System;
using System.Collections.Generic;
using TrollsModel.Rules;

/// <summary>
/// The player's currency balances as the server last reported them.
/// </summary>
public static class Currencies
{
	public static event Action<Currency, int> CurrencyChanged;

	private static readonly Dictionary<Currency, ServerCurrency> currencies = new Dictionary<Currency, ServerCurrency>();

	/// <summary>
	/// Replaces the records the server sent; listeners hear only the balances that changed.
	/// </summary>
	public static void UpdateCurrencies(List<ServerCurrency> serverCurrencies)
	{
		foreach (var serverCurrency in serverCurrencies)
		{
			var old = Get(serverCurrency._id);
			currencies[serverCurrency._id] = serverCurrency;
			if (old != serverCurrency.Amount && CurrencyChanged != null)
				CurrencyChanged(serverCurrency._id, serverCurrency.Amount);
		}
	}

	public static int Get(Currency currency)
	{
		return Find(currency).Amount;
	}

	public static bool Has(CurrencyValue value)
	{
		return Has(value.Type, value.Value);
	}

	public static bool Has(Currency currency, int amount)
	{
		return Get(currency) >= amount;
	}

	/// <summary>
	/// Spends locally what the server settles later, e.g. gems for a spell cast in battle.
	/// </summary>
	public static void Remove(Currency currency, int amount)
	{
		var serverCurrency = Find(currency);
		serverCurrency.Amount -= amount;
		currencies[currency] = serverCurrency;
		if (CurrencyChanged != null)
			CurrencyChanged(currency, serverCurrency.Amount);
	}

	public static int Gained(Currency currency)
	{
		return Find(currency).Gained;
	}

	public static int Gathered(Currency currency)
	{
		return Find(currency).Gathered;
	}

	public static int Purchased(Currency currency)
	{
		return Find(currency).Purchased;
	}

	/// <summary>
	/// A currency the server never reported counts as an empty record.
	/// </summary>
	private static ServerCurrency Find(Currency currency)
	{
		ServerCurrency serverCurrency;
		return currencies.TryGetValue(currency, out serverCurrency) ? serverCurrency : new ServerCurrency { _id = currency };
	}
}
