namespace TrollsModel.Rules
{
		/// <summary>
		/// Zero and positive values filter normally. Only negative values act as overrides.
		/// </summary>
		public interface IPowerLevelFilter
		{
				/// <summary>
				/// The appearance power level.
				/// If negative, defines the number of times to override compatibility with other power levels.
				/// For example, defining -1 will fail all other power levels and spawn this object.
				/// </summary>
				int PowerLevel { get; set; }
		}
}
