/*
 * Matches targetable units whose name equals Name exactly, on the stored side or on any side when
 * that side is None. Selection is always AllInRange, and MoveTo and Ignore do nothing.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class UnitNameMatcher : IUnitMatcher
{
	public UnitNameMatcher(UnitSide side, string name)
	{
		this.Side = side;
		this.Name = name;
	}

	public string Name { get; private set; }
	public UnitSide Side { get; private set; }
	public TargetingSelectionType Selection { get { return TargetingSelectionType.AllInRange; } }
	public bool Match(Unit unit)
	{
		return (Side == UnitSide.None || Side == unit.Side) && unit.Name == Name && unit.Targetable;
	}

	public void MoveTo(Vector2 position) { }
	public void Ignore(IEnumerable<Unit> units) { }
}
