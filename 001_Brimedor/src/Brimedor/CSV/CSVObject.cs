using System.Collections.Generic;

namespace Brimedor.CSV {
	/// <summary>
	/// Reads a sheet whose header row and first column are given: each header names a column (or
	/// "Table.Column", a column of that sub-table) and the rows below it are its cells.
	/// </summary>
	public class CSVObject {
		private readonly string name;
		private readonly int headerRow;
		private readonly int firstColumn;

		public CSVObject(string name, int headerRow, int firstColumn) {
			this.name = name;
			this.headerRow = headerRow;
			this.firstColumn = firstColumn;
		}

		public ICSVTable Parse(SortedDictionary<int, SortedDictionary<int, string>> csvDict) {
			CSVTable table = new CSVTable(name);
			SortedDictionary<int, string> headers;
			if(!csvDict.TryGetValue(headerRow, out headers))
				return table;

			foreach(KeyValuePair<int, string> header in headers) {
				if(header.Key < firstColumn || string.IsNullOrEmpty(header.Value) || header.Value.Trim().Length == 0)
					continue;

				List<string> column = new List<string>();
				foreach(KeyValuePair<int, SortedDictionary<int, string>> row in csvDict) {
					if(row.Key <= headerRow)
						continue;
					while(column.Count < row.Key - headerRow - 1)
						column.Add(string.Empty);
					string cell;
					row.Value.TryGetValue(header.Key, out cell);
					column.Add(cell == null ? string.Empty : cell.Trim());
				}
				while(column.Count > 0 && column[column.Count - 1].Length == 0)
					column.RemoveAt(column.Count - 1);

				table.Add(header.Value.Trim(), column);
			}
			return table;
		}
	}
}
