/*
 * Times an effect as Ticks of TickDuration after InitialDelay, naming its Logic.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class DurationRule
		{
				[ProtoMember(1)]
				public int Ticks;
				[ProtoMember(2)]
				public float TickDuration;
				[ProtoMember(3)]
				public float InitialDelay;
				[ProtoMember(4)]
				public string Logic;
		}
}
