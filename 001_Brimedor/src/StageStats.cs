using System;
using TrollsModel.Rules;

/// <summary>
/// Counts of the level being played: trolls lost, vikings added and mojo collected. Setting the
/// level starts the counts again.
/// </summary>
public class StageStats : Singleton<StageStats>
{
    public static event Action<int> CollectedMojoChanged;

    private LevelRule level;
    private int collectedMojo;

    public LevelRule Level
    {
        get { return level; }
        set
        {
            level = value;
            TotalTrollsLost = 0;
            VikingsAdded = 0;
            CollectedMojo = 0;
        }
    }

    public int TotalTrollsLost { get; private set; }

    public int VikingsAdded { get; private set; }

    public int CollectedMojo
    {
        get { return collectedMojo; }
        private set
        {
            collectedMojo = value;
            if (CollectedMojoChanged != null)
            {
                CollectedMojoChanged(collectedMojo);
            }
        }
    }

    public void TrollLost(UnitRule troll)
    {
        TotalTrollsLost++;
    }

    public void VikingAdded(Viking viking)
    {
        VikingsAdded++;
    }
}
