using TrollsModel.Rules;

/// <summary>
/// Converts waiting time or gold into gems by piecewise linear interpolation between configured
/// price points.
/// </summary>
public static class GemCost {
	private const int SecondsPerMinute = 60;
	private const int SecondsPerHour = 3600;
	private const int SecondsPerDay = 86400;
	private const int SecondsPerWeek = 604800;
	
	private static int GemsPerMinute {
		get { return Rules.Settings.TimeConversion.GemsPerMinute; }
	}
	private static int GemsPerHour {
		get { return Rules.Settings.TimeConversion.GemsPerHour; }
	}
	private static int GemsPerDay {
		get { return Rules.Settings.TimeConversion.GemsPerDay; }
	}
	private static int GemsPerWeek {
		get { return Rules.Settings.TimeConversion.GemsPerWeek; }
	}

	/// <summary>
	/// Example with 1 gem per minute and 20 per hour: 1830 seconds gives 19*1770/3540+1 = 10 gems.
	/// Integer division truncates each segment.
	/// </summary>
	public static int SecondsToGems(int seconds) {
		if (seconds <= 0) {
			return 0;
		}
		// Flat price for the first minute
		if (seconds <= SecondsPerMinute) {
			return GemsPerMinute;
		}
		// From the first minute, linear up to an hour
		if (seconds <= SecondsPerHour) {
			return (GemsPerHour - GemsPerMinute) * (seconds-SecondsPerMinute) / (SecondsPerHour-SecondsPerMinute) + GemsPerMinute;
		}
		// From the first hour, linear up to a day
		if (seconds <= SecondsPerDay) {
			return (GemsPerDay - GemsPerHour) * (seconds-SecondsPerHour) / (SecondsPerDay-SecondsPerHour) + GemsPerHour;
		}
		// Linear up to a week, and after that there is no upper limit
		return (GemsPerWeek - GemsPerDay) * (seconds-SecondsPerDay) / (SecondsPerWeek-SecondsPerDay) + GemsPerDay;
	}
	
	/// <summary>
	/// PriceLimits must be sorted by ascending Limit; the first entry is a flat price and the last
	/// segment extrapolates.
	/// </summary>
	public static int GoldToGems(int gold)
	{
		if (gold <= 0)
			return 0;
		
		var priceLimits = Rules.Settings.GoldConversion.PriceLimits;

		if(gold <= priceLimits[0].Limit)
			return priceLimits[0].Price;

		for(int i = 1; i < priceLimits.Count; i++)
		{
			var minPriceLimit = priceLimits[i-1];
			var maxPriceLimit = priceLimits[i];

			// The last segment also catches any gold above the highest limit, so prices keep
			// growing along its slope.
			if((gold > minPriceLimit.Limit && gold <= maxPriceLimit.Limit) || i == priceLimits.Count-1)
				return (maxPriceLimit.Price - minPriceLimit.Price) * (gold-minPriceLimit.Limit) / (maxPriceLimit.Limit-minPriceLimit.Limit) + minPriceLimit.Price;
		}
		
		// Only reached when there is a single price limit and gold is above it.
		return 0;
	}
}
