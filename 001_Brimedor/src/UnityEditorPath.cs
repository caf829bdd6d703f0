using System.IO;
using System.Text;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class UnityEditorPath
{
	#region Constructor

	/// <summary>
	/// Creates a Unity formatted asset path and file system path from asset path.
	/// </summary>
	/// <param name="assetPath">Usually grabbed from EditorUtility.SaveFilePanelInProject(). Example: "Assets/Resources/myPath/myObject.js"</param>
	public UnityEditorPath(string assetPath)
	{
		//split the path up
		string[] pathParts = assetPath.Split(new[] { '/', '.' });

		this.AssetPath = assetPath;
		this.Folders = this.GetFolderPath(pathParts);
		this.Filename = pathParts[pathParts.Length - 2];
		this.Extension = pathParts[pathParts.Length - 1];

		//get the base folder for your Unity application
		this.ApplicationPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/Assets"));

		//setup the path for normal file system access
		StringBuilder str = new StringBuilder();
		str.Append(this.ApplicationPath);
		str.Append("/");
		str.Append(this.Folders);
		str.Append(this.Filename);
		str.Append(".");
		str.Append(this.Extension);
		FilePath = str.ToString();
	}
	#endregion


	#region PUBLIC PROPERTIES

	public string AssetPath
	{
		get; private set;
	}

	public string FilePath
	{
		get;private set;
	}

	public string Folders
	{
		get;private set;
	}

	public string Filename
	{
		get; private set;
	}

	public string Extension
	{
		get; private set;
	}

	public string ApplicationPath
	{
		get; private set;
	}

	#endregion
	#region PRIVATE METHODS

	private string GetFolderPath(string[] pathParts)
	{
		StringBuilder str = new StringBuilder(string.Empty);
		int length = pathParts.Length - 2;
		//create the parent folder string
		for (var i = 0; i < length; i++)
		{
			str.Append(pathParts[i]);
			str.Append("/");
		}
		return str.ToString();
	}

	#endregion



	public static string FileToAssetPath(string filePath)
	{
		if (filePath.StartsWith("Assets"))
		{
			return filePath;
		}
		return "Assets" + filePath.Replace(UnityEngine.Application.dataPath, string.Empty);
	}


	public static string AssetToFilePath(string assetPath)
	{
		bool valid = assetPath.StartsWith("Assets/");
		if (!valid)
		{
			Log.Error("Utils", ErrorCode.InvalidArgument, "Path is not an asset path. It does not start with 'Assets/'");
			return assetPath;
		}
		return UnityEngine.Application.dataPath + assetPath.Substring(assetPath.IndexOf("/"));
	}
}
