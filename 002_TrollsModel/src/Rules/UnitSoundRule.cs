/*
 * Names the four sound tags of a unit, and PostProcess overwrites all of them from Name.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitSoundRule : INamedRule, IPostProcess {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string Spawn { get; set; }

		[ProtoMember(3)] public string Death { get; set; }

		[ProtoMember(4)] public string Celebrate { get; set; }

		[ProtoMember(5)] public string Select { get; set; }

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}

		public void PostProcess() {
			// Each tag has the form Units/<Name>/<event>, so Name Bat gives Units/Bat/Spawn; a
			// null Name concatenates as empty and gives Units//Spawn.
			Spawn = "Units/" + Name + "/Spawn";
			Death = "Units/" + Name + "/Death";
			Celebrate = "Units/" + Name + "/Celebrate";
			Select = "Units/" + Name + "/Select";
		}
	}
}
