using ProtoBuf;

namespace TrollsModel
{
	/// <summary>
	/// This class has no members, so it writes no fields. Unknown tags in a stream are skipped when
	/// reading.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class HighscoreData {
	}
}
