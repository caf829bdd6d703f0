/*
 * Resolves an effect's target from a TargetingRule. FindTarget dispatches on Mode. The unit-based
 * modes build a matcher from the source's side and selection, query the Stage registry, and
 * ToEffectTarget turns the result into no target, one unit, a ground point or a unit list. Grid
 * and RandomOffset produce a single position instead. A null rule, Simple mode and an unknown mode
 * return the incoming target unchanged; an unknown mode also logs an error.
 */
using TrollsModel;
using TrollsModel.Rules;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class Targeting {
	/// <summary>
	/// With no prior target, NoEffectTarget.Default is passed in, so Area, Grid and RandomOffset
	/// modes centred at Target return no target.
	/// </summary>
	public static IEffectTarget FindTarget(IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits) {
		return FindTarget(source, NoEffectTarget.Default, targeting, ignoreUnits);
	}

	public static IEffectTarget FindTarget(IEffectSource source, IEffectTarget target, TargetingRule targeting, IEnumerable<Unit> ignoreUnits) {
		if (targeting == null) {
			return target;
		}

		switch (targeting.Mode) {
			case TargetingType.Area:
				return FindArea(source, target, targeting, ignoreUnits);
			case TargetingType.All:
				return FindAll(source, targeting);
			case TargetingType.TriLane:
				return FindTriLane(source, targeting, ignoreUnits);
			case TargetingType.Range:
				return FindInRange(source, targeting, ignoreUnits);
			case TargetingType.RandomOffset:
				return FindRandomOffset(source, target, targeting);
			case TargetingType.Grid:
				return FindInGrid(source, target, targeting);
			case TargetingType.Self:
				return FindSelf(source, target);
			case TargetingType.Simple:
				return target;
			default:
				Log.Error("GameEffect", ErrorCode.UnknownTargetingType, "Unknown TargetingType " + targeting.Mode, "targeting.Mode");
				return target;
		}
	}

	/// <summary>
	/// Uses the source unit's own Target and falls back to the incoming target when the source has
	/// no unit.
	/// </summary>
	private static IEffectTarget FindSelf(IEffectSource source, IEffectTarget originalTarget) {
		if (source.Unit != null) {
			return source.Unit.Target;
		}
		return originalTarget;
	}

	private static UnitSide FindTargetingSide(IEffectSource source, TargetingRule targeting) {
		// Any Side value other than Source selects the enemy side.
		return targeting.Side == UnitSideTargeting.Source ? source.Side : source.EnemySide;
	}

	private static TargetingSelectionType FindTargetingSelection(IEffectSource source, TargetingRule targeting) {
		if (targeting.Selection != TargetingSelectionType.Column) {
			return targeting.Selection;
		}

		// Column selection is resolved by facing: Right gives Front, anything else gives Back.
		// This path needs source.Unit to be non-null.
		return source.Unit.Facing == Facing.Right ? TargetingSelectionType.Front : TargetingSelectionType.Back;
	}

	private static IEffectTarget FindArea(IEffectSource source, IEffectTarget target, TargetingRule targeting, IEnumerable<Unit> ignoreUnits) {
		if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget) {
			return NoEffectTarget.Default;
		}

		var side = FindTargetingSide(source, targeting);
		var selection = FindTargetingSelection(source, targeting);
		var center = targeting.CenterAt == RelativeTargetingType.Target ? target.Position : source.Position;
		var matcher = Matchers.CreateAreaMatcher(source, center, targeting.Width, targeting.Height, side, selection, targeting.Categories, ignoreUnits);

		// The matches are materialised into a list so ToEffectTarget can count and index them.
		var units = PausableSingleton<Stage>.Instance.Registry.FindUnits(matcher).ToList();

		var result = ToEffectTarget(units, targeting, center);
		// If nothing matched, an area centred at the source falls back to the source unit itself
		// (or logs an error if the source has no unit). An area centred at the target falls back
		// to the incoming target.
		if (!result.HasTarget) {
			if (targeting.CenterAt == RelativeTargetingType.Source) {
				var sourceUnit = source.Unit;
				if (sourceUnit == null) {
					Log.Error("GameEffect", ErrorCode.UnsupportedTargeting, "Source " + source + ".Unit == null in FindArea() when centering at source using RelativeTargetingType.Source");
				}
				else {
					result = new UnitEffectTarget(sourceUnit);
				}
			}
			else if (target.HasTarget) {
				result = target;
			}
		}

		return result;
	}

	private static IEffectTarget ToEffectTarget(IList<Unit> units, TargetingRule targeting, Vector2 center) {
		switch (units.Count) {
			case 0:
				return NoEffectTarget.Default;
			case 1:
				if (targeting.GroundTarget) {
					return ToGroundTarget(units[0]);
				}
				
				// Range, TriLane and All pass Vector2.zero, so a single match there returns that
				// unit's Target. Area passes a real centre, so even one unit is wrapped in a list,
				// unless that centre is exactly the origin.
				if (center == Vector2.zero) {
					return units[0].Target;
				}

				return new UnitListEffectTarget(units, center);

			default:
				return new UnitListEffectTarget(units, center);
		}
	}

	/// <summary>
	/// Shifts the point half the unit's width toward its facing. For example, a unit at x=5 with
	/// width 2 gives x=6 facing right and x=4 facing left.
	/// </summary>
	private static IEffectTarget ToGroundTarget(Unit unit) {
		var position = unit.Position;
		if (unit.Facing == Facing.Left) {
			position.x -= unit.Size.x / 2;
		}
		else {
			position.x += unit.Size.x / 2;
		}

		return new PositionEffectTarget(position);
	}

	private static IEffectTarget FindInRange(IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits) {
		var side = FindTargetingSide(source, targeting);
		var selection = FindTargetingSelection(source, targeting);
		var matcher = Matchers.CreateRangeMatcher(source, targeting, side, selection, ignoreUnits);

		var units = PausableSingleton<Stage>.Instance.Registry.FindUnits(matcher).ToList();
		return ToEffectTarget(units, targeting, Vector2.zero);
	}

	private static IEffectTarget FindTriLane(IEffectSource source, TargetingRule targeting, IEnumerable<Unit> ignoreUnits) {
		var side = FindTargetingSide(source, targeting);
		var selection = FindTargetingSelection(source, targeting);
		var matcher = Matchers.CreateTrilaneRangeMatcher(source.Unit, targeting.BackRange, targeting.FrontRange, side, selection, targeting.Categories, ignoreUnits);

		var units = PausableSingleton<Stage>.Instance.Registry.FindUnits(matcher).ToList();
		return ToEffectTarget(units, targeting, Vector2.zero);
	}

	private static IEffectTarget FindInGrid(IEffectSource source, IEffectTarget target, TargetingRule targeting) {
		if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget) {
			return NoEffectTarget.Default;
		}

		// Width is rounded up and both halves use integer division. For example, Width 2.5 gives 3
		// columns with offsets -1..1, and Height 3 gives row offsets -1..1.
		var width = Mathf.CeilToInt(targeting.Width);
		var halfWidth = width / 2;
		var halfHeight = targeting.Height / 2;

		var length = targeting.Height * width;
		var positions = new Vector2[length];
		var resultIndex = 0;

		var sourceGrid = targeting.CenterAt == RelativeTargetingType.Target ? target.Grid : source.Grid;

		// The grid block is shifted FrontRange cells along x from the chosen grid cell.
		var center = new Vector2(sourceGrid.x + targeting.FrontRange, sourceGrid.y);

		int i, j;
		Vector2 position, wp;
		Grid g;
		for (var h = 0; h < targeting.Height; h++) {
			j = h - halfHeight;
			for (var w = 0; w < width; w++) {
				i = w - halfWidth;

				position.x = center.x + i;
				position.y = center.y + j;

				// The grid position is clamped to the field, then aligned to the grid.
				position = PausableSingleton<Stage>.Instance.Field.Clamp(PausableSingleton<Stage>.Instance.Field.ToWorld(position.x, position.y));
				position = PausableSingleton<Stage>.Instance.Field.AlignToGrid(position, true, true);
				if (position.x < 0.2f) {
					continue;
				}

				g.x = Mathf.FloorToInt(position.x);
				g.y = Mathf.FloorToInt(position.y);

				wp = PausableSingleton<Stage>.Instance.Field.ToWorld(g);

				// Reserved cells are skipped only when the rule asks for this check.
				if (targeting.CheckReserved && PausableSingleton<Stage>.Instance.Registry.IsReserved(g)) {
					continue;
				}

				positions[resultIndex].x = wp.x;
				positions[resultIndex].y = wp.y;

				resultIndex++;
			}
		}

		// After the decrement, resultIndex points at the last filled cell, or is -1 when every
		// cell was skipped.
		resultIndex--;

		if (resultIndex < 0) {
			return NoEffectTarget.Default;
		}

		if (targeting.Selection == TargetingSelectionType.Random) {
			// The integer Random.Range excludes its maximum, so the +1 lets the last filled cell
			// be picked. Without Random selection, the last filled cell in row-major order is
			// used.
			resultIndex = UnityEngine.Random.Range(0, resultIndex + 1);
		}

		return new PositionEffectTarget(positions[resultIndex]);
	}

	private static IEffectTarget FindRandomOffset(IEffectSource source, IEffectTarget target, TargetingRule targeting) {
		if (targeting.CenterAt == RelativeTargetingType.Target && !target.HasTarget) {
			return NoEffectTarget.Default;
		}

		var center = targeting.CenterAt == RelativeTargetingType.Target ? target.Position : source.Position;

		var halfWidth = targeting.Width / 2f;
		var halfHeight = targeting.Height / 2f;

		// Picks a uniform point in a Width by Height box around the centre. For example, centre x
		// 4 and Width 2 gives x in [3,5]. The point is then aligned with the row and column locks,
		// clamped and converted to world space, in that order.
		var x = Random.Range(center.x - halfWidth, center.x + halfWidth);
		var y = Random.Range(center.y - halfHeight, center.y + halfHeight);

		var position = new Vector2(x, y);

		position = PausableSingleton<Stage>.Instance.Field.AlignToGrid(position, targeting.ColumnLock, targeting.RowLock);
		position = PausableSingleton<Stage>.Instance.Field.Clamp(position);
		position = PausableSingleton<Stage>.Instance.Field.ToWorld(position.x, position.y);

		return new PositionEffectTarget(position);
	}

	private static IEffectTarget FindAll(IEffectSource source, TargetingRule targeting) {
		var side = FindTargetingSide(source, targeting);
		var selection = FindTargetingSelection(source, targeting);
		// Only side and selection are used here; ignoreUnits and Categories play no part in All
		// mode.
		var matcher = Matchers.CreateSideMatcher(side, selection);
		var units = PausableSingleton<Stage>.Instance.Registry.FindUnits(matcher).ToList();

		return ToEffectTarget(units, targeting, Vector2.zero);
	}
}
