/*
 * Base class for CSV loaders. It parses a raw row/column dictionary into tables and passes each
 * table that is not on the ignore list to the overridable OnCSVExportLoad, then merges the
 * results.
 */
using System.Collections.Generic;

namespace Brimedor.CSV.CSVLoaders {
	public abstract class CSVGenericLoader : ICSVLoader {
		protected CSVGenericLoader() {}

		/// <summary>
		/// The first Failed result is returned as is, dropping the dependencies gathered so far.
		/// Otherwise Result is that of the last table. With no eligible tables, Result keeps its
		/// default, Failed.
		/// </summary>
		public CSVLoadEventArgs OnCSVLoad(SortedDictionary<int, SortedDictionary<int, string>> csvDict, string csvName) {
			CSVLoadEventArgs args = new CSVLoadEventArgs();
			CSVObject csvObj = new CSVObject(csvName, 0, 0);//gets the csv to parse
			ICSVTable csvData = csvObj.Parse(csvDict);
			IEnumerator<KeyValuePair<string, ICSVTable>> enumer = csvData.TableEnumerator();

			while(enumer.MoveNext()) {
				if(!this.IsValidExportTable(enumer.Current.Value))
					continue;
				CSVLoadEventArgs result = this.OnCSVExportLoad(enumer.Current.Value, csvName);
				if(result.Result == CSVLoadEventArgs.LoadState.Failed) return result;
				args.Result = result.Result;
				args.AddOtherDependenices(result);
			}

			return args;
		}

		protected virtual CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string csvName) {
			throw new System.NotImplementedException("Derived CSV Loaders must implement this method to handle the response and assign csv values");
		}

		/// <summary>
		/// Names are trimmed and lower-cased before an exact comparison, so an ignore entry only
		/// matches if it is itself lowercase.
		/// </summary>
		protected virtual bool IsValidExportTable(ICSVTable table) {
			foreach(string tableName in CSVRuleConfig.IgnoreTables) {
				if(table.Name.Trim().ToLower() == tableName)
					return false;
			}
			return true;
		}
	}
}
