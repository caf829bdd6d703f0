namespace AssetBundles
{
    /// <summary>
    /// How a bundle address is built: a local file path, a full URL on the bundle server, or a path
    /// relative to the bundle server.
    /// </summary>
    public enum PathType
    {
        Local,
        AbsoluteRemote,
        RelativeRemote
    }
}
