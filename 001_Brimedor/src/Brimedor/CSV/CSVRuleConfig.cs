using System.IO;
using UnityEngine;

namespace Brimedor.CSV {
	/// <summary>
	/// Where the rule sources live and which sheet tables the loaders skip.
	/// </summary>
	public static class CSVRuleConfig {
		/// <summary>
		/// The Unity project folder (the parent of Assets), ending in '/'.
		/// </summary>
		public static string ProjectFolder {
			get { return Path.GetDirectoryName(Application.dataPath).Replace('\\', '/') + "/"; }
		}

		/// <summary>
		/// Lower-case names of the tables that hold no rules.
		/// </summary>
		public static readonly string[] IgnoreTables = { "ignore" };
	}
}
