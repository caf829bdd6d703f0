using System;
using System.IO;
using System.Linq;

namespace Brimedor.CSV {
	/// <summary>
	/// Helpers for reading exported sheets and finding the files they refer to.
	/// </summary>
	public static class CSVUtilities {
		/// <summary>
		/// The enum member named by value (any case, or its number); an unknown name is logged and
		/// gives the enum's zero value.
		/// </summary>
		public static object TryParseEnum(Type enumType, string value) {
			object result;
			if(!string.IsNullOrEmpty(value) && Enum.TryParse(enumType, value.Trim(), true, out result))
				return result;
			Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "'" + value + "' is not a " + enumType.Name);
			return Enum.ToObject(enumType, 0);
		}

		/// <summary>
		/// The path of the first file named name.extension under folder, or null.
		/// </summary>
		public static string FindFileInDirectories(string name, string folder, string extension, SearchOption searchOption) {
			if(!Directory.Exists(folder))
				return null;
			return Directory.GetFiles(folder, name + "." + extension, searchOption).FirstOrDefault();
		}
	}
}
