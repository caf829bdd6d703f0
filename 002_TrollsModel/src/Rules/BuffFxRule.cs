/*
 * Sets how a buff looks: tint Color, Decolor, Overbright, and visuals while active and on expiry.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class BuffFxRule
		{
				[ProtoMember(1)]
				public float[] Color;
				[ProtoMember(2)]
				public float Decolor;
				[ProtoMember(3)]
				public float Overbright;
				/// <summary>
				/// Tags jump from 3 to 7, so 4 to 6 carry no member here.
				/// </summary>
				[ProtoMember(7)]
				public BuffFxVisualRule[] Visuals;
				[ProtoMember(8)]
				public BuffFxVisualRule[] OnExpired;
		}
}
