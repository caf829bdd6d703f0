/*
 * Serializable x,y pair that prints as "[x,y]" and converts implicitly to a Grid with the same
 * coordinates.
 */
using System;

[Serializable]
public class GridDesc
{
	public int x;
	public int y;

	public override string ToString()
	{
		return "[" + x + "," + y + "]";
	}

	public static implicit operator Grid(GridDesc grid)
	{
        return new Grid(grid.x, grid.y);
	}
}
