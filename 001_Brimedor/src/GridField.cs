using UnityEngine;

/// <summary>
/// The battle field: Size columns by Size.y rows. In world space a cell is one unit wide and one
/// unit high; column x is centred at x + 0.5 and row y at -y, so world y falls as the row rises
/// and every row lies on a whole number.
/// </summary>
public class GridField
{
    private const float CellCenter = 0.5f;

    public GridField(Grid size)
    {
        Size = size;
        Min = Grid.Zero;
        Max = new Grid(size.x - 1, size.y - 1);
    }

    public Grid Size { get; private set; }
    public Grid Min { get; private set; }
    public Grid Max { get; private set; }

    public Vector2 MaxPosition
    {
        get { return ToWorld(Max); }
    }

    /// <summary>
    /// The column just left of the field, where attackers have broken through.
    /// </summary>
    public Grid ColumnLeftOfGrid
    {
        get { return new Grid(Min.x - 1, Min.y); }
    }

    public Grid RandomValue
    {
        get { return new Grid(Random.Range(Min.x, Max.x + 1), Random.Range(Min.y, Max.y + 1)); }
    }

    public bool Contains(Grid grid)
    {
        return grid.x >= Min.x && grid.x <= Max.x && grid.y >= Min.y && grid.y <= Max.y;
    }

    public Grid ToGrid(Vector2 position)
    {
        return new Grid(Mathf.FloorToInt(position.x), Mathf.FloorToInt(CellCenter - position.y));
    }

    public Vector2 ToWorld(Grid grid)
    {
        return ToWorld(grid.x, grid.y);
    }

    /// <summary>
    /// World position of a point given in (fractional) grid coordinates.
    /// </summary>
    public Vector2 ToWorld(float x, float y)
    {
        return new Vector2(x + CellCenter, -y);
    }

    /// <summary>
    /// Grid coordinates of a world position, clamped into the field.
    /// </summary>
    public Vector2 Clamp(Vector2 position)
    {
        return new Vector2(Mathf.Clamp(position.x - CellCenter, Min.x, Max.x), Mathf.Clamp(-position.y, Min.y, Max.y));
    }

    /// <summary>
    /// The world position moved into the field's rows.
    /// </summary>
    public Vector2 ClampY(Vector2 position)
    {
        return new Vector2(position.x, Mathf.Clamp(position.y, -Max.y, -Min.y));
    }

    /// <summary>
    /// Snaps a world position to the centre of its column and/or onto its row.
    /// </summary>
    public Vector2 AlignToGrid(Vector2 position, bool column, bool row)
    {
        if (column)
        {
            position.x = Mathf.FloorToInt(position.x) + CellCenter;
        }

        if (row)
        {
            position.y = Mathf.RoundToInt(position.y);
        }

        return position;
    }
}
