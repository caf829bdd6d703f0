/*
 * Matches any entity whose bounds rectangle overlaps a fixed Rect. InGrid and Selection are stored
 * only for callers to read, and ToString prints just the rectangle.
 */
using TrollsModel.Rules;
using UnityEngine;

public class SquareEntityMatcher : IEntityMatcher
{
	public SquareEntityMatcher(Rect bounds, bool inGrid, TargetingSelectionType selection)
	{
		Bounds = bounds;
		InGrid = inGrid;
		Selection = selection;
	}

	public Rect Bounds { get; private set; }
	public bool InGrid { get; private set; }
	public TargetingSelectionType Selection { get; private set; }
	public bool Match(Entity entity)
	{
		return entity.Bounds.Overlaps(Bounds);
	}

	public override string ToString()
	{
		return Bounds.ToString();
	}
}
