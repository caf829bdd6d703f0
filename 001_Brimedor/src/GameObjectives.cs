using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// The objectives of one level. The level is won once every objective succeeded and lost as soon
/// as any failed.
/// </summary>
public class GameObjectives
{
    private readonly List<Objective> objectives;

    public GameObjectives(List<ObjectiveRule> rules)
    {
        this.objectives = rules.Select(rule => new Objective(rule)).ToList();
    }

    public bool AnyObjectivesFailed
    {
        get { return this.objectives.Any(objective => objective.State == ObjectiveState.Failure); }
    }

    /// <summary>
    /// A level without objectives is never completed by them.
    /// </summary>
    public bool AllObjectivesCompleted
    {
        get { return this.objectives.Count > 0 && this.objectives.All(objective => objective.State == ObjectiveState.Success); }
    }

    /// <summary>
    /// The object that made the first failed objective fail, or null.
    /// </summary>
    public GameObject FailureReason
    {
        get
        {
            var failed = this.objectives.FirstOrDefault(objective => objective.State == ObjectiveState.Failure);
            return failed != null ? failed.ReasonObject : null;
        }
    }

    public void CheckAll()
    {
        foreach (var objective in this.objectives)
        {
            objective.Check();
        }
    }

    public void CompleteAll()
    {
        foreach (var objective in this.objectives)
        {
            objective.Complete();
        }
    }
}
