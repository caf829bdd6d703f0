using System.Collections.Generic;

namespace Brimedor.Storage
{
	/// <summary>
	/// Hands out one serializer per storage format, made on first use: protobuf through the game's
	/// model, JSON with the game's default JSON settings. Player preference keys start with PrefPrefix.
	/// </summary>
	public class DataSerializationManager
	{
		public const string PrefPrefix = "Brimedor";

		private static readonly DataSerializationManager instance = new DataSerializationManager();

		private readonly Dictionary<StorageFormat, IDataSerializer> serializers = new Dictionary<StorageFormat, IDataSerializer>();

		public static DataSerializationManager Instance
		{
			get { return instance; }
		}

		public IDataSerializer GetSerializer(StorageFormat format)
		{
			IDataSerializer serializer;
			if (!serializers.TryGetValue(format, out serializer))
			{
				if (format == StorageFormat.Proto)
				{
					serializer = new ProtoBuffDataSerializer(PrefPrefix);
				}
				else
				{
					serializer = new JsonDotNetDataSerializer(RestTools.DefaultJsonSerializationSettings, format, PrefPrefix);
				}
				serializers.Add(format, serializer);
			}
			return serializer;
		}
	}
}
