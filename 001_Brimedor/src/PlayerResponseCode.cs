/// <summary>
/// A message the server adds to a player update; the storage-full ones are shown as banners.
/// </summary>
public enum PlayerResponseCode
{
	None,
	GoldStorageFull,
	SupplyStorageFull,
}
