/*
 * Carries optional inputs for a cast. Index starts at -1, and EmptyArgs uses Grid.None, which
 * Ability.IsValid accepts as having no target grid.
 */
using UnityEngine;

public class AbilityArgs
{
    private int index = -1;
    public static readonly AbilityArgs EmptyArgs = new AbilityArgs {Grid = Grid.None};
    public Grid Grid { get; set; }
    public Unit Target;

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public float Height { get; set; }
    public float Duration { get; set; }
    public bool UsePosition;
    public Vector2 Position;
    public float Float;
    public int Int;
    public int State;
}
