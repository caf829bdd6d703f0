using TrollsModel.Rules;

namespace Brimedor.CSV.CSVLoaders {
	/// <summary>
	/// Every export this loader gets is reported as failed.
	/// </summary>
	public class CSVJsonRuleLoader : CSVGenericLoader {

		public CSVJsonRuleLoader () {}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name) {
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
		}

		/// <summary>
		/// Outcome of setting one property from a column.
		/// </summary>
		enum InsertionResult {
	        /// <summary>
	        /// Something went wrong during setting the property
	        /// </summary>
	        Failed,
	        /// <summary>
	        /// The base instance was succesfully set.
	        /// </summary>
	        Inserted,
	        /// <summary>
	        /// There was no column that had the base instance but was able to match up existing properties.
	        /// </summary>
	        NoEntry
	    }
	}
}
