namespace Brimedor.Storage
{
	/// <summary>The formats a serializer writes; DataSerializationManager hands out one serializer per format.</summary>
	public enum StorageFormat
	{
		Proto,
		Json
	}
}
