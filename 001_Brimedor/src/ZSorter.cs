/// <summary>
/// Depths for the battle field. The camera looks along +z, so a smaller z draws in front. Each row
/// has a band of depth, rows lower on screen (higher row numbers) nearer the camera; inside a row,
/// higher layers and then higher orders come forward.
/// </summary>
public static class ZSorter
{
    private const float RowDepth = 1f;
    private const float LayerDepth = 0.1f;
    private const float OrderDepth = 0.01f;
    private const float FrontLayer = 5f;
    private const float FrontZ = -50f;

    public static float GetZ(int row, float layer, int order)
    {
        return -row * RowDepth - layer * LayerDepth - order * OrderDepth;
    }

    public static float GetBackLayerZ(int row)
    {
        return GetZ(row, 0f, 0);
    }

    public static float GetFrontLayerZ(int row)
    {
        return GetZ(row, FrontLayer, 0);
    }

    /// <summary>
    /// Between the row and the one above it (above) or below it, clear of both rows' layers.
    /// </summary>
    public static float GetBetweenZ(int row, bool above)
    {
        return above ? GetZ(row, -2f, 0) : GetZ(row, FrontLayer + 2f, 0);
    }

    /// <summary>
    /// In front of every row.
    /// </summary>
    public static float GetFrontZ()
    {
        return FrontZ;
    }
}
