/*
 * Pairs an old and a new stat value and derives the difference between them.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UpgradeValue {
		[ProtoMember(3)] public float OldValue { get; set; }

		[ProtoMember(4)] public float Value { get; set; }

		public float Delta {
			get { return Value - OldValue; }
		}

		public bool ShowDelta {
			// True only for an increase to a positive value: OldValue 5 and Value 8 give Delta 3
			// and true, while OldValue 8 and Value 5 give -3 and false.
			get { return Delta > 0 && Value > 0; }
		}

		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append("{");
			builder.Append("OldValue=" + OldValue);
			builder.Append("Value=" + Value);
			builder.Append("Delta=" + Delta);
			builder.Append("ShowDelta=" + ShowDelta);
			builder.Append("}");
			return builder.ToString();
		}
	}
}
