namespace Brimedor.Storage
{
	/// <summary>
	/// Writes objects to and reads them from a path, the player preferences or Resources. Seralize
	/// returns what it wrote (bytes or text).
	/// </summary>
	public interface IDataSerializer
	{
		string StoragePrefPrefix { get; }

		object Seralize(object obj, PathType pathType, string destPath);

		object Seralize(object obj, string name, string group, StorageLocation destination);

		TData Deserialise<TData>(PathType pathType, string sourcePath);

		TData Deserialise<TData>(string name, string group, StorageLocation source);
	}
}
