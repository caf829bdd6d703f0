/*
 * Pairs a guide with a tutorial name; TutorialRule uses it for its PreEvent and PostEvent.
 */
using ProtoBuf;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class TutorialEventRule
	{
		[ProtoMember(1)]
		public GuideRule Guide { get; set; }

		[ProtoMember(2)]
		public string Tutorial { get; set; }
	}
}
