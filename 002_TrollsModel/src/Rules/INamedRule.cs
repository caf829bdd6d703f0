namespace TrollsModel.Rules
{
		/// <summary>
		/// Gives common access to Name. VillageEntityRule implements it.
		/// </summary>
		public interface INamedRule
		{
				/// <summary>A human-readable name of the entity.</summary>
				string Name { get; set; }
		}
}
