/*
 * Holds a player's social state (Id, Name, Connected and BonusGainedTime) as protobuf-net members,
 * and prints Id, Connected and BonusGainedTime one per line inside braces.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract(SkipConstructor = true)]
	public class SocialData
	{
		[ProtoMember(1)]
		public string Id;

		[ProtoMember(2)]
		public string Name;

		[ProtoMember(3)]
		public bool Connected;

		[ProtoMember(4)]
		public long BonusGainedTime;

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine("  Id=" + Id);
			sb.AppendLine("  Connected=" + Connected);
			sb.AppendLine("  BonusGainedTime=" + BonusGainedTime);
			sb.AppendLine("}");
			return sb.ToString();
		}
	}
}
