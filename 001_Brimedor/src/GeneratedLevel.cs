/*
 * Holds a generated level's setup, including background, lane, army, unit grid, timed spawns,
 * milestones, objectives and numeric settings, and renders the spawns and objectives as readable
 * text.
 */
using System.Collections.Generic;
using System.Text;
using TrollsModel.Rules;

public class GeneratedLevel {
	/// <summary>
	/// Keeps the passed list references; the properties not set here start at their defaults.
	/// </summary>
	public GeneratedLevel(
		string name,
		LevelBackgroundRule background, List<SpawnTime> spawns, List<float> milestones, List<UnitGridSetup> units, List<ObjectiveRule> objectives, LaneRule lane, ArmyRule army) {
		Name = name;
		Background = background;
		Milestones = milestones;
		Spawns = spawns;
		Objectives = objectives;
		Lane = lane;
		Army = army;
		Units = units;
	}

	public string Name { get; set; }
	public LevelBackgroundRule Background { get; set; }
	public LaneRule Lane { get; private set; }
	public List<UnitGridSetup> Units { get; private set; }
	public List<SpawnTime> Spawns { get; private set; }
	public List<float> Milestones { get; private set; }
	public List<ObjectiveRule> Objectives { get; private set; }
	public bool MojoDisabled { get; set; }
	public int MojoAtStart { get; set; }
	public float MojoPerSecond { get; set; }
	public float TotalDuration { get; set; }
	public int PowerLevel { get; set; }
	public int EnemyLevel { get; set; }
	public int BossLevel { get; set; }
	public int Width { get; set; }
	public int Height { get; set; }
	public ArmyRule Army { get; private set; }
	public string Ground { get; set; }
	public string AmbienceSound { get; set; }
	public string[] MusicPlaylist { get; set; }

	public override string ToString() {
		var stringBuilder = new StringBuilder();
		var index = 0;
		stringBuilder.AppendLine("Spawns: {");
		foreach (var i in Spawns) {
			// Milestones are merged into the spawn list by time, with at most one marker printed
			// before each spawn and none after the last spawn; e.g. milestones 10 and 20 with
			// spawns at 5, 12 and 25 print 5.0, the 10.0 line, 12.0, the 20.0 line, then 25.0. The
			// order is only right when both lists are ascending.
			if (index < Milestones.Count && Milestones[index] <= i.Time) {
				stringBuilder.AppendFormat("  {0:F1} ----------------------\n", Milestones[index]);
				++index;
			}
			stringBuilder.AppendFormat("  {0:F1} ", i.Time);
			stringBuilder.Append(i.EnemyRule.Name);
			stringBuilder.Append(" (").Append(i.Level).Append(")");
			stringBuilder.Append(" in lane ");
			stringBuilder.Append(i.Lane);
			stringBuilder.AppendLine();
		}
		stringBuilder.AppendLine("}");
		
		stringBuilder.AppendLine("Objectives: {");
		foreach (var i in Objectives) {
			stringBuilder.Append("  ").AppendLine(i.ToString());
		}
		stringBuilder.AppendLine("}");
		
		return stringBuilder.ToString();
	}
}
