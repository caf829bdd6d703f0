using System;
using System.IO;
using System.Text;

using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

using Newtonsoft.Json;
using ProtoBuf;


namespace Brimedor.Storage
{
	/// <summary>JsonDotNet Implementation </summary>
	public class JsonDotNetDataSerializer : IDataSerializer
	{
		private const int MaxIndentationLevel = 5;

		/// <summary>
		/// Inject all required dependencies
		/// </summary>
		/// <param name="defaultSettings">Default serialisation settings</param>
		/// <param name="format">Default storage format</param>
		/// <param name="storagePrefPrefix">Prefix for player pref keys</param>
		public JsonDotNetDataSerializer(
			JsonSerializerSettings defaultSettings,
			StorageFormat format, string storagePrefPrefix)
		{
			_settings = defaultSettings;
			_format = format;
			_resourceFolderFileDestination = Application.dataPath + "/Resources/";
			this.StoragePrefPrefix = storagePrefPrefix;
		}

		public string StoragePrefPrefix
		{
			get;
			private set;
		}
	

		#region -------------------- IDataSerialiser INTERFACE --------------------
		

		/// <summary> Serialse object to path </summary>
		/// <param name="destPath">Destination path of object</param>
		public object Seralize(object obj, PathType pathType, string destPath)
		{
			string text = this.SerializeWithWriter(obj, _formatting, _settings);

			if (_format == StorageFormat.Json)
			{
				if (!ContainsFileExtension(destPath))
				{ 
					destPath += this.GetJsonDotNetExtension(_format);
				}
				SaveAsset(text, destPath);
			}
			else
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return false;
			}
			return text;
		}



		/// <summary> Serialse object to path </summary>
		/// <param name="destination">Storage Location to save at in editor</param>
		public object Seralize(object obj, string name, string group
			, StorageLocation destination)
		{
			string text	= JsonConvert.SerializeObject(obj, _formatting, _settings);

			switch (destination)
			{
				case StorageLocation.PlayerPref:
					PlayerPrefs.SetString(this.GetPrefKey(name, group), text);
					break;
				case StorageLocation.Resource:
					SaveAsset(text, name, group);
					break;
				default:
					Log.Error("Storage", ErrorCode.EntryPointUnsupported
						, "Serialisation destination is not supported: " +
					destination);
					break;
			}			
			return text;
		}
		
		/// <summary> Serialse object to string with JsonTextWriter</summary>
		/// <param name="obj">Object to serialise</param>
		/// <param name="formatting">how to format the text stream</param>
		/// <param name="settings">Serialisation settings</param>
		private string SerializeWithWriter(object obj, Formatting formatting, JsonSerializerSettings settings)
		{
			if (obj == null)
			{
				return String.Empty;
			}
			try {
				JsonSerializer serializer = JsonSerializer.Create(settings);
				StringBuilder sb = new StringBuilder(512);
				StringWriter sw = new StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture);
				using (JsonTextWriter jsonWriter = new JsonTextWriter(sw))
				{
					jsonWriter.Formatting = formatting;
					jsonWriter.Indentation = MaxIndentationLevel;
					serializer.Serialize(jsonWriter, obj);
				}		
				return sw.ToString();
			}
			catch(Exception e)
			{
				Log.Error("Storage", ErrorCode.SerialiseFailed
					, e + ": " + obj);
				return String.Empty;
			}
		}


		/// <summary> Deserialises object from path </summary>
		/// <typeparam name="TData">Type of object to serialise</typeparam>
		/// <param name="pathType">Different types of paths to set source at</param>
		/// <param name="sourcePath">Source path of desired object</param>
		public TData Deserialise<TData>(PathType pathType, string sourcePath)
		{
			if (_format != StorageFormat.Json)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return default (TData);
			}

			string text;
			if (!TryGetAsset(pathType, sourcePath, out text))
			{
				Log.Error("DATA", ErrorCode.ResourceNotLoaded
					,"Deserialisation failed: " + sourcePath);
			}
			
			if (!string.IsNullOrEmpty(text))
			{
				return JsonConvert.DeserializeObject<TData>(text, _settings);
			}

			return default(TData);
		}



		/// <summary>Deserialises object from path</summary>
		/// <typeparam name="TData">Type of object to serialise</typeparam>
		/// <param name="name">Name of file</param>
		/// <param name="group">Folder group </param>
		/// <param name="source">Storage Location to load from</param>
		public TData Deserialise<TData> (string name, string group, StorageLocation source)
        {
			if (_format != StorageFormat.Json)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return default (TData);
			}

			string text = string.Empty;
			
			switch (source)
			{
				case StorageLocation.PlayerPref:
					text = PlayerPrefs.GetString(this.GetPrefKey(name, group));
					break;
				case StorageLocation.Resource:
					string temp;
					if (TryGetAsset(PathType.Assetpath, name, group, out temp))
					{
						text = temp;
					}
					break;
				default:
					Log.Error("Storage", ErrorCode.EntryPointUnsupported
						, "Derialisation from source is not supported: " + source);
					break;
			}
			
			if (!string.IsNullOrEmpty(text))
			{
				return JsonConvert.DeserializeObject<TData>(text, _settings);
			}
			return default(TData);
        }
		
		#endregion



		#region -------------------- PRIVATE METHODS --------------------

		/// <summary> Attempts to get an asset at the given path </summary>
		/// <param name="path">Path to look at</param>
		/// <param name="text">Asset text</param>
		/// <returns>True, if found </returns>
		private bool TryGetAsset(PathType pathType, string path, out string text)
        {
            text = string.Empty;

			//Resource
            if(pathType == PathType.Assetpath)
            {
				TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
                if(textAsset != null)
                {
					text = textAsset.text;			
                }
                else
                {
					Log.Error("Storage", ErrorCode.ResourceNotLoaded,"Failed to load at path: " + path);
                }
            }
			//File System
            else if (pathType == PathType.Filepath)
			{
				try 
				{
					//check for file extension
					if (!this.ContainsFileExtension(path))
					{ path += this.GetJsonDotNetExtension(_format); }
					
					text = File.ReadAllText(path);
				}
				catch(Exception e)
				{
					Log.Error("Storage"
						, ErrorCode.PathNotFound
						,"Could not read file: " + e.Message);
				}
			}

            return !String.IsNullOrEmpty(text);
        }

		/// <summary>
		/// Attempts to get an asset at the given path </summary>
		/// <param name="pathType">Type of file path to fetch from</param>
		/// <param name="name">Name of asset</param>
		/// <param name="group">Group path asset is stored in</param>
		/// <param name="text">Asset text</param>
		/// <returns>True, if found </returns>
		private bool TryGetAsset(PathType pathType, string name, string group, out string text)
        {
            text = String.Empty;

			//Get Asset from Resources folder
			if (pathType == PathType.Assetpath)
			{
				string path = GetPath(PathType.Assetpath,name, group);
	            
				TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
	            if (textAsset != null)
	            {
		            text = textAsset.text;
				}	
				else
				{
					Log.Error("Storage", ErrorCode.ResourceNotLoaded,"Failed to load at path: " + path);
				}
			}
			//Get asset from Filesystem
			else if (pathType == PathType.Filepath)
			{
				string path = GetPath(PathType.Filepath, name, group);
				
				try 
				{
					text = File.ReadAllText(path);
				}
				catch(Exception e)
				{
					Log.Error("Storage"
						, ErrorCode.PathNotFound
						,"Could not read file: " + e.Message);
				}
			}

            return !String.IsNullOrEmpty(text);
        }
		
		/// <summary> Attempts to save asset at given path based on the serialiser being used </summary>
		/// <param name="text">Text in asset</param>
		/// <param name="name">File to save to </param>
		/// <param name="group">Folder group</param>
		/// <returns>True if success</returns>
		private bool SaveAsset(string text, string name, string group)
		{
			string destPath = GetPath(PathType.Filepath, name, group);
			return SaveAsset(text, destPath);
		}

		private bool ContainsFileExtension(string path)
		{
			int index = path.LastIndexOf("/");
			if (index == -1)
			{ return false; }
			string fileName = path.Substring(index);
			return fileName.Contains(".");
		}


		/// <summary>Attempts to save asset at given path</summary>
		/// <param name="text">Text in asset</param>
		/// <param name="destPath">Path to save to</param>
		/// <returns>True if success</returns>
		private bool SaveAsset(string text, string destPath)
		{
			try
			{
				if (!String.IsNullOrEmpty(text) && text != "{}")
				{
#if UNITY_EDITOR
					//to set Resources serialisation location, we need to set the assetpath
					var path = new UnityEditorPath(destPath);
					File.WriteAllText(path.FilePath, text);
					AssetDatabase.Refresh();
#endif
					return true;
				}
				else
				{
					Log.Error("Storage", ErrorCode.NullData, "Cancelled save of resource but saw text was empty: " + destPath);
					return false;
				}
			}
			catch (Exception e)
			{
				Log.Error("Storage", ErrorCode.EntryPointUnsupported, "Failed to save resource at path: " + destPath + ". Caught Exception: " + e.Message + "\n\n" + e.StackTrace);
				return false;
			}
		}

		string GetPrefKey(string name, string group)
		{
			StringBuilder str = new StringBuilder(this.StoragePrefPrefix);
			str.Append(".");
			str.Append(group);
			str.Append(".");
			str.Append(name);
			
			return str.ToString();
		}

		/// <summary> Gets path name based on data provided </summary>
		/// <param name="pathType">Type of path to create from</param>
		/// <param name="name">Name of file</param>
		/// <param name="group">Group folder</param>
		/// <returns>path string</returns>
		private string GetPath(PathType pathType, string name, string group)
		{
			//end result should be	"[ApplicationPath]/Assets/Resources/[Group]/[FileName].json
			StringBuilder str = new StringBuilder();
			if (pathType == PathType.Filepath)
			{
				str.Append(_resourceFolderFileDestination);
			}
			str.Append(group);
			str.Append("/");
			str.Append(name);
			if (pathType == PathType.Filepath)
			{
				str.Append(GetJsonDotNetExtension(_format));
			}
			return str.ToString();
		}

		/// <returns>the file extension based on format</returns>
		private string GetJsonDotNetExtension(StorageFormat format)
		{
			switch (_format)
			{
				case StorageFormat.Json:
					return ".json";
				default:
					Log.Error("Storage", ErrorCode.EntryPointUnsupported, "format is not a valid for json dot net: " + _format.ToString());
					return ".txt";
			}
		}

		//Initiliser settings
		private string _resourceFolderFileDestination;
		

		//Serialiser settings
		private JsonSerializerSettings _settings;

		private readonly Formatting _formatting = Formatting.Indented;

		private StorageFormat _format;

		#endregion


	}
}
