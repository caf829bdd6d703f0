/*
 * Keeps one stage's live objects: trolls, vikings, other units (tiles), projectiles, grid
 * reservations, corpses and effect objects. The find methods filter with an IUnitMatcher whose
 * Selection picks all matches, the first, a random one, the leftmost or the rightmost by x.
 * FindUnits chooses the troll or viking lists by the matcher's side. Remove moves a unit's
 * GameObject into corpses and frees its cell, or returns a projectile to the pool. Clear releases
 * everything through PoolService.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TrollsModel.Rules;

public class Registry
{
	/// <summary>
	/// Receives every unit added that is neither a Troll nor a Viking.
	/// </summary>
	private readonly List<Unit> tiles = new List<Unit>(10);
	private readonly List<Viking> vikings = new List<Viking>(10);
	private readonly List<Troll> trolls = new List<Troll>(10);
	private readonly List<Projectile> projectiles = new List<Projectile>();
	/// <summary>
	/// Maps each reserved cell to its one occupant and mirrors Unit.ReservedGrid, so a unit holds
	/// at most one cell.
	/// </summary>
	private readonly Dictionary<Grid, Unit> reservedGrids = new Dictionary<Grid, Unit>();
	private List<GameObject> corpses;
	private List<GameObject> effects;
    
    public Registry()
    {
        effects = new List<GameObject>(100);
        corpses = new List<GameObject>();
    }


    /// <summary>
    /// Every empty lookup returns these same instances, so callers must not add to them.
    /// </summary>
    private static readonly List<Unit> EmptyUnitList = new List<Unit>();
	private static readonly List<Troll> EmptyTrollList = new List<Troll>();

	public Dictionary<Grid, Unit> ReservedGrids
	{
		get { return reservedGrids; }
	}

	public void Add(Unit entity)
	{
		// Null is ignored. Anything that is not a Troll or Viking goes into tiles.
		if (entity == null)
			return;
		if (entity is Troll)
			trolls.Add(entity as Troll);
		else if(entity is Viking) 
			vikings.Add(entity as Viking);
		else
			tiles.Add(entity);
	}

	public void Add(Projectile projectile)
	{
		projectiles.Add(projectile);
	}

	public bool Remove(Entity entity)
	{
		var unit = entity as Unit;
		if (unit != null)
		{
			// The GameObject is kept in corpses so that Clear can destroy it later.
			corpses.Add(unit.GameObject);

			if (!unit.ReservedGrid.Equals(Grid.None))
			{
				reservedGrids.Remove(unit.ReservedGrid);
				unit.ReservedGrid = Grid.None;
			}

			if (unit is Viking)
				return vikings.Remove(unit as Viking);
			if (unit is Troll)
				return trolls.Remove(unit as Troll);
			return tiles.Remove(unit);
		}
		var projectile = entity as Projectile;
		if (projectile != null)
		{
			projectiles.Remove(projectile);
			PoolService.Put(projectile.Desc.Prefab, projectile.GameObject);
		}

		// Projectiles, and entities that are neither unit nor projectile, report true whether or
		// not they were listed.
		return true;
	}

	/// <summary>
	/// Returns the live list itself, so caller changes alter the registry.
	/// </summary>
	public List<Troll> FindTrolls()
	{
		return trolls;
	}

	public List<Viking> FindVikings()
	{
		return vikings;
	}

	public List<Projectile> FindProjectiles()
	{
		return projectiles;
	}

	/// <summary>
	/// Yields trolls, then vikings, then tiles, lazily. Adding to or removing from these lists
	/// during the loop makes List throw.
	/// </summary>
	public IEnumerable<Unit> FindUnits()
	{
		foreach (var troll in trolls)
		{
			yield return troll;
		}
		foreach (var viking in vikings)
		{
			yield return viking;
		}
		foreach (var tile in tiles)
		{
			yield return tile;
		}
	}

	public Troll FindTroll(IUnitMatcher matcher)
	{
		switch (matcher.Selection)
		{
			case TargetingSelectionType.RandomNoDuplicates:
				return FindOneRandomTroll(matcher);
			case TargetingSelectionType.LeftMost:
				return FindLeftmostTroll(matcher);
			case TargetingSelectionType.RightMost:
				return FindRightmostTroll(matcher);
			default:
				return FindOneTroll(matcher);
		}
	}

	public Viking FindViking(IUnitMatcher matcher)
	{
		switch (matcher.Selection)
		{
			case TargetingSelectionType.RandomNoDuplicates:
				return FindOneRandomViking(matcher);
			case TargetingSelectionType.LeftMost:
				return FindLeftmostViking(matcher);
			case TargetingSelectionType.RightMost:
				return FindRightmostViking(matcher);
			default:
				return FindOneViking(matcher);
		}
	}

	/// <summary>
	/// All returns a lazy filter over the live list. Every other selection is resolved at once and
	/// yields at most one troll.
	/// </summary>
	public IEnumerable<Troll> FindTrolls(IUnitMatcher matcher)
	{
		switch (matcher.Selection)
		{
			case TargetingSelectionType.All:
				return trolls.Where(matcher.Match);
			case TargetingSelectionType.RandomNoDuplicates:
				var unit = FindOneRandomTroll(matcher);
				return unit == null ? EmptyTrollList : new List<Troll> { unit };
			case TargetingSelectionType.LeftMost:
				var left = FindLeftmostTroll(matcher);
				return left == null ? EmptyTrollList : new List<Troll> { left };
			case TargetingSelectionType.RightMost:
				var right = FindRightmostTroll(matcher);
				return right == null ? EmptyTrollList : new List<Troll> { right };
			default:
				var result = FindOneTroll(matcher);
				return result == null ? EmptyTrollList : new List<Troll> { result };
		}
	}

	/// <summary>
	/// This is an iterator, so no selection runs until it is enumerated. Enumerating twice with
	/// RandomNoDuplicates can yield a different viking.
	/// </summary>
	public IEnumerable<Viking> FindVikings(IUnitMatcher matcher)
	{
		switch (matcher.Selection)
		{
			case TargetingSelectionType.All:
				foreach (var viking in vikings.Where(matcher.Match))
				{
					yield return viking;
				}
				break;
			case TargetingSelectionType.RandomNoDuplicates:
				var unit = FindOneRandomViking(matcher);
				if (unit != null)
				{
					yield return unit;
				}
				break;
			case TargetingSelectionType.LeftMost:
                var left = FindLeftmostViking(matcher);
				if (left != null)
				{
					yield return left;
				}
				break;
			case TargetingSelectionType.RightMost:
                var right = FindRightmostViking(matcher);
				if (right != null)
				{
					yield return right;
				}
				break;
			default:
				var result = FindOneViking(matcher);
				if (result != null)
				{
					yield return result;
				}
				break;
		}
	}

	public IEnumerable<Unit> FindUnits(IUnitMatcher matcher)
	{
		// Any side other than Trolls or Vikings gets the shared empty list.
		if (matcher.Side == UnitSide.Trolls)
		{
			return FindTrolls(matcher).Cast<Unit>();
		}
		else if (matcher.Side == UnitSide.Vikings)
		{
			return FindVikings(matcher).Cast<Unit>();
		}
		else
		{
			return EmptyUnitList;
		}
	}

	private Troll FindOneTroll(IUnitMatcher matcher)
	{
		return trolls.FirstOrDefault(matcher.Match);
	}

	private Viking FindOneViking(IUnitMatcher matcher)
	{
		return vikings.FirstOrDefault(matcher.Match);
	}

	private Viking FindOneRandomViking(IUnitMatcher matcher)
	{
		var list = vikings.Where(matcher.Match).ToList();
		// The integer Random.Range excludes its maximum, so with 3 matches the index is 0, 1 or 2.
		return list.Count == 0 ? null : list[Random.Range(0, list.Count)];
	}


	private Troll FindOneRandomTroll(IUnitMatcher matcher)
	{
		var list = trolls.Where(matcher.Match).ToList();
		return list.Count == 0 ? null : list[Random.Range(0, list.Count)];
	}

	public Troll FindLeftmostTroll(IUnitMatcher matcher)
	{
		// The strict comparison keeps the earliest entry on ties. With x values 2, 1, 1 the second
		// unit wins, and null comes back when nothing matches.
		var x = float.MaxValue;
		Troll target = null;
		foreach (var unit in trolls.Where(matcher.Match))
		{
			float unitX = unit.Position.x;
			if (unitX >= x)
				continue;
			target = unit;
			x = unitX;
		}
		return target;
	}

	public Viking FindLeftmostViking(IUnitMatcher matcher)
	{
		var x = float.MaxValue;
		Viking target = null;
		foreach (var unit in vikings.Where(matcher.Match))
		{
			float unitX = unit.Position.x;
			if (unitX >= x)
				continue;
			target = unit;
			x = unitX;
		}
		return target;
	}

	private Troll FindRightmostTroll(IUnitMatcher matcher)
	{
		// Mirror of the leftmost search. The first of equal maxima wins.
		var x = float.MinValue;
		Troll target = null;
		foreach (var unit in trolls.Where(matcher.Match))
		{
			float unitX = unit.Position.x;
			if (unitX <= x)
				continue;
			target = unit;
			x = unitX;
		}
		return target;
	}

	private Viking FindRightmostViking(IUnitMatcher matcher)
	{
		var x = float.MinValue;
		Viking target = null;
		foreach (var unit in vikings.Where(matcher.Match))
		{
			float unitX = unit.Position.x;
			if (unitX <= x)
				continue;
			target = unit;
			x = unitX;
		}
		return target;
	}

	public bool IsReserved(Grid grid)
	{
		return reservedGrids.ContainsKey(grid);
	}

	public bool BlocksFlatProjectileTargeting(Grid grid)
	{
		// A cell blocks only if its occupant's rule has a Tile with BlockFlatProjectileTargeting
		// set.
		var unit = reservedGrids.TryGetValue(grid);
		return unit != null && unit.UnitRule.Tile != null && unit.UnitRule.Tile.BlockFlatProjectileTargeting;
	}

	/// <summary>
	/// The first reservation of a cell wins: taken cells and units that do not reserve are ignored
	/// quietly. A unit taking a new cell releases its old one.
	/// </summary>
	public void Reserve(Grid grid, Unit unit)
	{
		if (IsReserved(grid))
		{
			return;
		}
		if (!unit.ReservesGrid)
		{
			return;
		}
		if (!unit.ReservedGrid.Equals(Grid.None))
		{
			reservedGrids.Remove(unit.ReservedGrid);
		}
		reservedGrids[grid] = unit;
		unit.ReservedGrid = grid;
	}

	/// <summary>
	/// Each unit's settings go back to the pool under its rule, then the unit leaves the stage and
	/// its GameObject is destroyed. The list is cleared after the loop because removing inside
	/// foreach would throw.
	/// </summary>
	private void ClearUnitList<T>(List<T> units) where T : Unit
	{
		foreach (var unit in units)
		{
			PoolService.Put(unit.UnitRule, unit.Settings);
			unit.RemoveUnitFromStage();
			PoolService.Destroy(unit.GameObject);
		}
		units.Clear();
	}

	public void Clear()
	{
		foreach (var projectile in projectiles)
		{
			PoolService.Put(projectile.Desc.Prefab, projectile.GameObject);
		}
		projectiles.Clear();
		ClearUnitList(trolls);
		ClearUnitList(vikings);
		ClearUnitList(tiles);
		reservedGrids.Clear();

		for (int i = 0; i < corpses.Count; ++i)
		{
			// Unity's bool check skips corpses that were already destroyed elsewhere.
			if(corpses[i])
				PoolService.Destroy(corpses[i]);
		}
		corpses.Clear();
		for (int i = 0; i < effects.Count; ++i)
		{
			if (effects[i])
				PoolService.Destroy(effects[i]);
		}
		effects.Clear();
	}

    /// <summary>
    /// Tracked so that Clear can destroy effects that are still alive.
    /// </summary>
    public void AddEffect(GameObject effect)
    {
        effects.Add(effect);
    }

    public void RemoveEffect(GameObject effect)
    {
        effects.Remove(effect);
    }
}
