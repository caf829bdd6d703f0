/*
 * Holds a trigger condition given only as a category string.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class TriggerConditionRule
		{
				[ProtoMember(1)]
				public string Category;
		}
}
