/*
 * Describes the action of a tutorial step, made up of an action Id, a target Entity and several
 * flags, serialized with protobuf-net.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class TutorialActionRule 
	{
		[ProtoMember(1)]
		public ActionId Id { get; set; }

		[ProtoMember(2)]
		public string Entity { get; set; }

		[ProtoMember(3)]
		public bool Force { get; set; }

		[ProtoMember(4)]
		public bool Arrow { get; set; }

		[ProtoMember(5)]
		public bool Focus { get; set; }

		[ProtoMember(6)]
		public bool Tap { get; set; }

		[ProtoMember(7)]
		public bool Text { get; set; }

		public override string ToString() {
			var builder = new StringBuilder();
			// Prints only Id, then Entity when it is non-empty, then Forced, as in {Id Entity
			// Forced}; Arrow, Focus, Tap and Text are not shown.
			builder.Append("{").Append(Id);
			if (!string.IsNullOrEmpty(Entity)) {
				builder.Append(" ").Append(Entity);
			}
			if (Force) {
				builder.Append(" Forced");
			}
			builder.Append("}");
			return builder.ToString();
		}
	}
}
