/*
 * Base class for post-process loaders that act on editor asset paths. Load, Unload and Delete
 * throw NotImplementedException until a subclass overrides them, while Move renames the file on
 * disk.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.IO;

namespace Brimedor.CSV.CSVLoaders.PostProcess {
	public class BaseCSVPostProcessLoader {
		public BaseCSVPostProcessLoader() {}

		public virtual void Load(UnityEditorPath path) {
			throw new System.NotImplementedException("Derived PostProcessLoader must implement a load method");
		}

		public virtual void Unload(UnityEditorPath path) {
			throw new System.NotImplementedException("Derived PostProcessLoader must implement an unload method");
		}

		public virtual void Move(UnityEditorPath from, UnityEditorPath to) {
			// File.Move throws IOException if the destination file already exists.
			File.Move(from.FilePath, to.FilePath);
		}

		public virtual void Delete(UnityEditorPath path) {
			throw new System.NotImplementedException("Derived PostProcessLoader must implement a delete method");
		}

		protected JObject GetJson(string assetPath, bool escapeSpecialChars = false) {
			return null;
		}

		/// <summary>
		/// Searches all subdirectories. On a hit, the found path is appended and true is returned.
		/// Otherwise an error is logged, the list is left unchanged and false is returned.
		/// </summary>
		protected bool AddReferenceFileUnderDirectory(List<string> container, string name, string folderPath, string extension) {
			string retVal = CSVUtilities.FindFileInDirectories(name, folderPath, extension, SearchOption.AllDirectories);
			if(!string.IsNullOrEmpty(retVal)) {
				container.Add(retVal);
				return true;
			}
			Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Dependency: '" + name + "." + extension + "' does not exist or is disabled underneath folder: " + folderPath);
			return false;
		}
	}
}
