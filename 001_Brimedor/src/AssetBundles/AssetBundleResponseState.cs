namespace AssetBundles
{
    /// <summary>
    /// How a bundle download ended: the bundle arrived, the client could not use it or fetch it,
    /// or the download took too long.
    /// </summary>
    public enum AssetBundleResponseState
    {
        Complete,
        ClientError,
        SlowConnection
    }
}
