/*
 * Editor property attribute that stores a path, an optional filter and two flags for including the
 * asset path and the file ending; it holds data only.
 */
using UnityEngine;

public class AssetNameFieldAttribute : PropertyAttribute
{
	public AssetNameFieldAttribute(string path, bool includeAssetPath = false, bool includeFileEnding = false, string filter = null)
	{
		Path = path;
		IncludeAssetPath = includeAssetPath;
        IncludeFileEnding = includeFileEnding;
		Filter = filter;
	}

	public string Path { get; set; }

	public string Filter { get; set; }

	public bool IncludeAssetPath { get; set; }

    public bool IncludeFileEnding { get; set; }
}
