namespace Brimedor.Storage
{
	/// <summary>Where a named object is kept: in the player preferences or as a file under Resources/&lt;group&gt;.</summary>
	public enum StorageLocation
	{
		PlayerPref,
		Resource
	}
}
