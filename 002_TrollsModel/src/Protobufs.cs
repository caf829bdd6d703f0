using System;
using System.IO;

/// <summary>
/// The game's protobuf model, and the Base64 text form of its messages (e.g. the data of a
/// Facebook app request).
/// </summary>
public static class Protobufs
{
	public static readonly TrollsSerializer Serializer = new TrollsSerializer();

	public static T ToData<T>(string data)
	{
		using (var stream = new MemoryStream(Convert.FromBase64String(data)))
		{
			return (T)Serializer.Deserialize(stream, null, typeof(T));
		}
	}

	public static string ToBase64(object data)
	{
		using (var stream = new MemoryStream())
		{
			Serializer.Serialize(stream, data);
			return Convert.ToBase64String(stream.ToArray());
		}
	}
}
