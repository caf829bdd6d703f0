namespace TrollsModel.Rules
{
		/// <summary>
		/// Since some targeting types can be dependent on the targeted entity, it is necessary to specify
		/// which one that is. This acts as a relative point of reality for those types of targeting.
		/// </summary>
		public enum RelativeTargetingType
		{
				/// <summary>
				/// The target is relative to the target that has been selected by the user.
				/// </summary>
				Target,

				/// <summary>
				/// The target is relative to the source of the effect which has been selected by the user.
				/// </summary>
				Source,
				SourceCaster,
		}
}
