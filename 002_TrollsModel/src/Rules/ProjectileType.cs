namespace TrollsModel.Rules
{
		/// <summary>
		/// Default is zero, so a projectile without a type gets surface-to-surface behavior.
		/// </summary>
		public enum ProjectileType
		{
				/// <summary>
				/// Surface to surface or shoot & forget type.
				/// </summary>
				Default,
				/// <summary>
				/// Mostly useful for overhead strikes.
				/// </summary>
				Falling,
				/// <summary>
				/// Surface to surface with defined trajectory.
				/// </summary>
				Lobbing,
				/// <summary>
				/// Seeking projectile.
				/// </summary>
				Seeking,
				/// <summary>
				/// 3-lane projectile, like the gatling shifter.
				/// </summary>
				TriLane,
				Lane,
		}
}
