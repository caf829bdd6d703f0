/*
 * Holds a parsed sheet as columns keyed by header, plus sub-tables built from dotted headers. Add
 * splits a key at its first dot, so "Stats.Hp" becomes column "Hp" of sub-table "Stats"; a deeper
 * key is split again inside that sub-table. Reads go through Column, which tries the whole key
 * first and then the dotted route. Cell then gives an empty string for a missing column or an
 * out-of-range row, and Convert turns that empty string into the type's default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Brimedor.CSV {
	/// <summary>
	/// The columns and sub-tables of a sheet, in the order of their headers. An empty cell reads as
	/// the type's default.
	/// </summary>
	public class CSVTable : ICSVTable {
		public const string NullEntry = "NULL";

		private readonly List<string> keys = new List<string>();
		private readonly Dictionary<string, List<string>> columns = new Dictionary<string, List<string>>();
		private readonly List<string> tableKeys = new List<string>();
		private readonly Dictionary<string, CSVTable> tables = new Dictionary<string, CSVTable>();

		public CSVTable(string name) {
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>
		/// An empty cell or "NULL" holds nothing.
		/// </summary>
		public static bool IsNullEntry(string entry) {
			return string.IsNullOrEmpty(entry) || entry.Trim() == NullEntry;
		}

		public void Add(string key, List<string> column) {
			int dot = key.IndexOf('.');
			// Requiring dot > 0 keeps a key that starts with '.' as a plain column.
			if(dot > 0) {
				string tableName = key.Substring(0, dot);
				CSVTable table;
				if(!tables.TryGetValue(tableName, out table)) {
					table = new CSVTable(tableName);
					tables.Add(tableName, table);
					tableKeys.Add(tableName);
				}
				table.Add(key.Substring(dot + 1), column);
				return;
			}
			// A repeated key replaces the column's cells but keeps the key's first position in
			// keys.
			if(!columns.ContainsKey(key))
				keys.Add(key);
			columns[key] = column;
		}

		public string[] TableKeys() {
			return tableKeys.ToArray();
		}

		public ICSVTable Table(string name) {
			CSVTable table;
			tables.TryGetValue(name, out table);
			return table;
		}

		public IEnumerator<KeyValuePair<string, ICSVTable>> TableEnumerator() {
			return tableKeys.Select(key => new KeyValuePair<string, ICSVTable>(key, tables[key])).GetEnumerator();
		}

		public string[] Keys() {
			return keys.ToArray();
		}

		public bool Contains(string key) {
			return Column(key) != null;
		}

		public int ValueCount(string key) {
			List<string> column = Column(key);
			return column == null ? 0 : column.Count;
		}

		public T Value<T>(string key, int row) {
			return (T)Convert(Cell(key, row), typeof(T));
		}

		public List<T> Values<T>(string key) {
			List<string> column = Column(key) ?? new List<string>();
			return column.Select(cell => (T)Convert(cell, typeof(T))).ToList();
		}

		public List<T> Values<T>(string key, int row) {
			// Splits one cell on commas and drops blank entries; read as int, "1, 2,,3" gives [1,
			// 2, 3], and an empty cell gives an empty list.
			return Cell(key, row).Split(',').Select(entry => entry.Trim()).Where(entry => entry.Length > 0)
				.Select(entry => (T)Convert(entry, typeof(T))).ToList();
		}

		public int IndexOfValue<T>(string key, T value) {
			// Converts the whole column on each call and gives -1 when the value is absent.
			List<T> values = Values<T>(key);
			return values.IndexOf(value);
		}

		public object ValuesAs(string key, Type type) {
			// Reads only the first row of the column.
			return Convert(Cell(key, 0), type);
		}

		private List<string> Column(string key) {
			List<string> column;
			if(columns.TryGetValue(key, out column))
				return column;
			int dot = key.IndexOf('.');
			CSVTable table;
			if(dot > 0 && tables.TryGetValue(key.Substring(0, dot), out table))
				return table.Column(key.Substring(dot + 1));
			return null;
		}

		private string Cell(string key, int row) {
			List<string> column = Column(key);
			return column != null && row >= 0 && row < column.Count ? column[row] : string.Empty;
		}

		private static object Convert(string cell, Type type) {
			if(string.IsNullOrEmpty(cell))
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if(type.IsEnum)
				return CSVUtilities.TryParseEnum(type, cell);
			// Invariant culture makes "1.5" parse the same on every device locale; text that does
			// not fit the type makes ChangeType throw.
			return System.Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
		}
	}
}
