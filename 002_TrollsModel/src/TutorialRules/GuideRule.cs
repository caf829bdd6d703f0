/*
 * Holds a guide's text key, whether it stops time or closes on click, and its Position.
 */
using ProtoBuf;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class GuideRule
	{
		[ProtoMember(1)]
		public string Textkey { get; set; }

		[ProtoMember(3)]
		public bool StopTime { get; set; }

		[ProtoMember(4)]
		public bool CloseOnClick { get; set; }

		[ProtoMember(5)]
		public GuidePosition Position { get; set; }
	}
}
