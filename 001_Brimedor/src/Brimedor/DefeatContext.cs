namespace Brimedor
{
	/// <summary>
	/// Handed to the defeat panel; the level lost is the stage's.
	/// </summary>
	public class DefeatContext
	{
	}
}
