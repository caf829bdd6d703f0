using TrollsModel.Rules;

/// <summary>
/// An amount of one currency, such as a price, a reward or a harvest.
/// </summary>
public class CurrencyValue
{
	public CurrencyValue()
	{
	}

	public CurrencyValue(Currency type, int value)
	{
		Type = type;
		Value = value;
	}

	public Currency Type { get; set; }
	public int Value { get; set; }

	/// <summary>
	/// A new value on each read, so no caller can change the one another holds.
	/// </summary>
	public static CurrencyValue None
	{
		get { return new CurrencyValue(); }
	}

	/// <summary>
	/// No supply at all; asking for it always leads to the supply offer.
	/// </summary>
	public static CurrencyValue SupplyEmpty
	{
		get { return new CurrencyValue(Currency.Supply, 0); }
	}

	public bool IsValid()
	{
		return Type != Currency.None && Value > 0;
	}

	public bool CanAfford()
	{
		return Currencies.Has(this);
	}

	public string FormattedType()
	{
		return Format(Type);
	}

	public static string Format(Currency currency)
	{
		return currency.ToString();
	}
}
