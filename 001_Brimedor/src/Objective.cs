/*
 * Tracks one objective's state for a level rule, updated when Check is called. Only the default
 * objective type is evaluated: it succeeds once every viking has spawned and each has a tile, and
 * it fails when any viking's x is smaller than the rule's fence column.
 */
using System.Linq;
using Rule = TrollsModel.Rules.ObjectiveRule;

public class Objective
{
    public ObjectiveState State;

    public Objective(Rule rule)
    {
        Rule = rule;
        State = ObjectiveState.None;
    }

    public UnityEngine.GameObject ReasonObject { get; private set; }

    public Rule Rule { get; set; }

    public string DescriptionLoc
    {
        get { return Polyglot.Localization.Get("Objective." + Rule.Name); }
    }

    public void Check()
    {
        if (Rule.Type == default(TrollsModel.Rules.ObjectiveType))
        {
            CheckDefault();
        }
    }

    private void CheckDefault()
    {
        Stage stage = PausableSingleton<Stage>.Instance;

        if (stage.GameState.AllVikingsSpawned)
        {
            var vikings = PausableSingleton<Stage>.Instance.Registry.FindVikings();
            // All is true for an empty set, so success also holds once no vikings remain.
            if (vikings.All(viking => viking.UnitRule.Tile != null))
            {
                State = ObjectiveState.Success;
            }
        }

        // The failure test runs after the success test, so a single call can still overwrite
        // Success with Failure.
        var gridField = PausableSingleton<Stage>.Instance.Field;

        //if any viking passes the fence: the lose designed column
        var failVertex = new Grid(Rule.Column, 0);
        float fenceXPos = gridField.ToWorld(failVertex).x;

        foreach (var viking in PausableSingleton<Stage>.Instance.Registry.FindVikings())
        {
            if (viking == null)
            {
                continue;
            }

            if (viking.transform.position.x < fenceXPos)
            {
                // The first viking found past the fence is kept as the reason.
                ReasonObject = viking.GameObject;
                State = ObjectiveState.Failure;
                break;
            }
        }
    }

    public void Complete()
    {
        State = ObjectiveState.Success;
    }
}
