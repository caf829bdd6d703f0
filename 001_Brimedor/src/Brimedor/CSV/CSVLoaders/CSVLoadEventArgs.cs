/*
 * Result of loading CSV data: a load state plus a duplicate-free list of rule names the load
 * depends on. A new instance's Result defaults to Failed.
 */
using System;
using System.Collections.Generic;

namespace Brimedor.CSV.CSVLoaders {
	public class CSVLoadEventArgs {

		public enum LoadState {
			Failed,
			LoadedIntoRules,
			LoadedIntoModel,
			LoadedToCSV,
		}

		public CSVLoadEventArgs(LoadState result, params string[] dependencies) {
			this.RuleDependencies = new List<string>();
			this.Result = result;
			foreach(string d in dependencies) {
				this.RuleDependencies.Add(d);
			}
		}

		public CSVLoadEventArgs() {
			this.RuleDependencies = new List<string>();
		}

		/// <summary>
		/// This is a single shared instance and its dependency list is mutable, so names added
		/// through NullArgs are seen by every caller.
		/// </summary>
		static CSVLoadEventArgs _nullArgs = new CSVLoadEventArgs();

		public static CSVLoadEventArgs NullArgs {
			get {
				return _nullArgs;
			}
		}

		public LoadState Result { get; set; }

		public List<string> RuleDependencies { get; private set; }

		public bool HasSameResult(CSVLoadEventArgs other) {
			return this.Result == other.Result;
		}

		/// <summary>
		/// Appends names not already present and keeps first-seen order.
		/// </summary>
		public void AddOtherDependenices(CSVLoadEventArgs other) {
			foreach(string s in other.RuleDependencies) {
				if(!this.RuleDependencies.Contains(s))
					this.RuleDependencies.Add(s);
			}
		}
	}
}
