/*
 * Stage-end request carrying the army's spells and units as integer lists.
 */
using System.Collections.Generic;

public class EndStageRequest : ServerRequest
{
	public List<int> ArmySpells { get; set; }
	public List<int> ArmyUnits { get; set; }
}
