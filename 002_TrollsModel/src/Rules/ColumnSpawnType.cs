namespace TrollsModel.Rules
{
		/// <summary>
		/// Specialized and target agnostic spawning types needed mostly for first
		/// tutorial session due to not knowing enough to use <see cref="SpawnPositionRule"/>.
		/// </summary>
		public enum ColumnSpawnType {
				/// <summary>
				/// Default is zero, so an unset column spawn reads as Default.
				/// </summary>
				Default,
				OutOfField,
				OutOfFieldRight,
				Source,
		}
}
