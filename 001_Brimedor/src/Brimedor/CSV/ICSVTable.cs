using System;
using System.Collections.Generic;

namespace Brimedor.CSV {
	/// <summary>
	/// A parsed sheet: named columns of cells and named sub-tables. A key "Table.Column" reaches a
	/// column of a sub-table; a cell may hold a comma separated list.
	/// </summary>
	public interface ICSVTable {
		string Name { get; }

		string[] TableKeys();

		ICSVTable Table(string name);

		IEnumerator<KeyValuePair<string, ICSVTable>> TableEnumerator();

		string[] Keys();

		bool Contains(string key);

		int ValueCount(string key);

		T Value<T>(string key, int row);

		List<T> Values<T>(string key);

		List<T> Values<T>(string key, int row);

		int IndexOfValue<T>(string key, T value);

		object ValuesAs(string key, Type type);
	}
}
