/*
 * Server record of one upgrade: its level, start flag, collect and harvest times and stored
 * currency; the Upgrade class wraps it.
 */
using System;
using TrollsModel.Rules;

public class DbUpgrade
{
	public UpgradeId _id;
	public int Level;
	public bool Started;
	public DateTime CollectableAt;
	public DateTime HarvestedAt;
	public int CurrencyAmount;
}
