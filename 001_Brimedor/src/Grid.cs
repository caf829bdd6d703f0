using System;

/// <summary>
/// A cell of the lane grid: column x, row y. Grid.None stands for "no cell".
/// </summary>
[Serializable]
public struct Grid : IEquatable<Grid>
{
    public int x;
    public int y;

    public static readonly Grid None = new Grid(int.MinValue, int.MinValue);
    public static readonly Grid Zero = new Grid(0, 0);

    public Grid(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// The cell of a position given in grid units, rounded down.
    /// </summary>
    public Grid(UnityEngine.Vector2 grid) : this(UnityEngine.Mathf.FloorToInt(grid.x), UnityEngine.Mathf.FloorToInt(grid.y))
    {
    }

    public bool Equals(Grid other)
    {
        return x == other.x && y == other.y;
    }

    public override bool Equals(object obj)
    {
        return obj is Grid && Equals((Grid)obj);
    }

    public override int GetHashCode()
    {
        return x * 397 ^ y;
    }

    public override string ToString()
    {
        return "[" + x + "," + y + "]";
    }
}
