using System.Collections.Generic;
using Brimedor.CSV.CSVLoaders;

namespace Brimedor.CSV {
	/// <summary>
	/// Turns an exported sheet (cells by row, then column) into rules.
	/// </summary>
	public interface ICSVLoader {
		CSVLoadEventArgs OnCSVLoad(SortedDictionary<int, SortedDictionary<int, string>> csvDict, string csvName);
	}
}
