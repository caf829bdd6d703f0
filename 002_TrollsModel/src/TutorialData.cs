/*
 * Records a completion time for each key. Without SkipConstructor, the field initializer creates
 * an empty dictionary before deserialization fills it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract]
	public class TutorialData
	{
		[ProtoMember(1)]
		public Dictionary<string, DateTime> LastCompletedUtcTimes = new Dictionary<string, DateTime>();
	}
}
