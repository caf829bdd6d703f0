namespace TrollsModel.Rules {
		/// <summary>
		/// Rule interface variant that lets rules post process themselves if needed.
		/// </summary>
		public interface IRule {
				/// <summary>
				/// The function to run when a rule should post process itself.
				/// WARNING: Post processing is *not* meant to be called and used by the client.
				/// </summary>
				void PostProcessRules();
		}
}
