namespace TrollsModel.Rules {
		/// <summary>
		/// Implementing this interface allows a rule to be post processed.
		/// </summary>
		interface IPostProcess {
				/// <summary>
				/// The interface is internal, so only this assembly can call PostProcess through
				/// it.
				/// </summary>
				void PostProcess();
		}
}
