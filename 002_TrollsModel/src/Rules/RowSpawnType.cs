namespace TrollsModel.Rules
{
		/// <summary>
		/// Specialized and target agnostic spawning types needed mostly for first
		/// tutorial session due to not knowing enough to use <see cref="SpawnPositionRule"/>.
		/// </summary>
		public enum RowSpawnType {
				/// <summary>
				/// This is the only member, so every row spawn reads as Default.
				/// </summary>
				Default,
		}
}
