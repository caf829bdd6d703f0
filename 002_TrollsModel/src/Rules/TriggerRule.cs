/*
 * Links a unit trigger type to its conditions and the list of effects it applies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class TriggerRule
		{
				[ProtoMember(1)]
				public UnitEffectTriggerType Type;
				[ProtoMember(2)]
				public TriggerConditionRule Conditions;
				[ProtoMember(3)]
				public List<ApplyEffectRule> Effects;
		}
}
