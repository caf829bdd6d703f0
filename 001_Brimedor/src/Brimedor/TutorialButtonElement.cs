namespace Brimedor
{
	/// <summary>
	/// The tutorial element of a button or toggle.
	/// </summary>
	public class TutorialButtonElement : TutorialElement
	{
	}
}
