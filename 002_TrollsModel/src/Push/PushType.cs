namespace TrollsModel.Push
{
		/// <summary>
		/// Defines the valid push types in the game.
		/// Note that these values are persisted and *should not be changed or reused*.
		/// </summary>
		public enum PushType
		{
				/// <summary>Is not applicable.</summary>
				None,

				/// <summary>Is a push about a completed upgrade.</summary>
				Upgrade,

				/// <summary>
				/// Is a push that says, a few hours after last time the player logged in,
				/// "you have X gold, X supply, X gems".
				/// </summary>
				HarvestResources,
				
				/// <summary>Is a timed reminder, like "your campaign might have more content, come back and see".</summary>
				Timed,
		}
}
