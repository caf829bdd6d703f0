namespace Brimedor.Storage
{
	/// <summary>How a path is read: a Resources path (no extension) or a file system path.</summary>
	public enum PathType
	{
		Assetpath,
		Filepath
	}
}
