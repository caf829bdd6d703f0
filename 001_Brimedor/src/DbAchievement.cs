/// <summary>
/// Server record of an achievement; Level counts the levels collected so far.
/// </summary>
public class DbAchievement
{
	public int _id;
	public int Level;
}
