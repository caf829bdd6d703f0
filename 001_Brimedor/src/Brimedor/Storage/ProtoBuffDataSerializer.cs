using System;
using System.IO;
using System.Text;
using ProtoBuf;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Brimedor.Storage
{
	public class ProtoBuffDataSerializer : IDataSerializer
	{
		public ProtoBuffDataSerializer(string storagePrefPrefix)
		{
			_format = StorageFormat.Proto;
			this._resourceFolderFileDestination = Application.dataPath + "/Resources/";
			this.StoragePrefPrefix = storagePrefPrefix;
		}

		static readonly TrollsSerializer ProtoSerializer = new TrollsSerializer();

		public string StoragePrefPrefix
		{
			get;
			private set;
		}

		#region IDataSerialiser
		
		/// <summary> Serialse object to path </summary>
		/// <param name="destPath">Destination path of object</param>
		public object Seralize(object obj, PathType pathType, string destPath)
		{
			if(_format != StorageFormat.Proto)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return new byte[0];
			}

			MemoryStream stream = new MemoryStream();
			byte[] bytes = null;
			try
			{
				ProtoSerializer.Serialize(stream, obj);
				bytes = stream.ToArray();
				string extensionPath = destPath + ".bytes";
				SaveAsset(bytes, extensionPath);
			}
			catch (Exception e)
			{
				Log.Error("Storage", ErrorCode.InvalidArgument, "obj: " + obj + " destPatH: " + destPath + " exception: " + e.Message);
			}
			return bytes;
		}
		

		/// <summary> Serialse object to path </summary>
		/// <param name="destination">Storage Location to save at in editor</param>
		public object Seralize(object obj, string name, string group, StorageLocation destination)
		{
			if(_format != StorageFormat.Proto)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return null;
			}

			MemoryStream stream = new MemoryStream();
			ProtoSerializer.Serialize(stream, obj);
			byte[] bytes = stream.ToArray();

			switch (destination)
			{
				case StorageLocation.PlayerPref:
					PlayerPrefs.SetString(this.GetPrefKey(name, group), System.Convert.ToBase64String(bytes));
					break;
				case StorageLocation.Resource:
					SaveAsset(bytes, name, group);
					break;
				default:
					Log.Error("Storage", ErrorCode.EntryPointUnsupported
						, "Serialisation destination is not supported: " +
					destination);
					break;
			}
			return bytes;
		}
		
		/// <summary> Deserialises object from path </summary>
		/// <typeparam name="TData">Type of object to serialise</typeparam>
		/// <param name="pathType">Different types of paths to set source at</param>
		/// <param name="sourcePath">Source path of desired object</param>
		public TData Deserialise<TData>(PathType pathType, string sourcePath)
		{
			if(_format != StorageFormat.Proto)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "JsonDotNet Serializer does not implement this format: " + _format);
				return default (TData);
			}

			byte[] bytes;
			if (TryGetAsset(pathType, sourcePath, out bytes))
			{
				MemoryStream stream = new MemoryStream(bytes);
				TData deserialised = default(TData);
				deserialised = (TData)ProtoSerializer.Deserialize(stream, deserialised, typeof(TData));
				stream.Close();
				return deserialised;
			}
			else
			{
				Log.Error("Storage", ErrorCode.NullData
					, "failed to deserialise byte array at source: " + sourcePath);
			}

			return default(TData);
		}

		/// <summary>Deserialises object from path</summary>
		/// <typeparam name="TData">Type of object to serialise</typeparam>
		/// <param name="name">Name of file</param>
		/// <param name="group">Folder group</param>
		/// <param name="source">Storage Location to load from</param>
		public TData Deserialise<TData> (string name, string group, StorageLocation source)
        {
			if(_format != StorageFormat.Proto)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "ProtoBuff Serializer does not implement this format: " + _format);
				return default (TData);
			}

			//Only Resource supported;
			if(source != StorageLocation.Resource)
			{
				Log.Error("Storage", ErrorCode.SerialiserUnsupported
					, "ProtoBuff Serializer does not implement this storage location: " + source);
				return default (TData);	
			}
			

			byte[] bytes;
			//only supporting assetpath right now
			if (TryGetAsset(PathType.Assetpath, name, group, out bytes))
			{
				MemoryStream stream = new MemoryStream(bytes);
				TData deserialised = default(TData);
				deserialised = (TData)ProtoSerializer.Deserialize(stream, deserialised, typeof(TData));
				stream.Close();
				return deserialised;
			}
			else
			{
				Log.Error("Storage", ErrorCode.NullData
					, "failed to deserialise byte array: " + name);
			}

			return default(TData);
        }


		#endregion
		#region PRIVATE METHODS

		/// <summary> Attempts to get an asset at the given path </summary>
		private bool TryGetAsset(PathType pathType, string path, out byte[] bytes)
		{
			bytes = null;

            //Get asset at path
            if(pathType == PathType.Assetpath)
            {
                TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
                if(textAsset != null)
                {	
                    bytes = textAsset.bytes; 
                }
                else
                {
					Log.Error("Storage", ErrorCode.ResourceNotLoaded, "Failed to load at path: " + path);
                }
            }
			//File System
			else if (pathType == PathType.Filepath)
			{
				try 
				{
					bytes = File.ReadAllBytes(path);
				}
				catch(Exception e)
				{
					Log.Error("Storage", ErrorCode.PathNotFound
						,"Could not read file: " + e.Message);
				}
			}

			return (bytes != null);
		}


		/// <summary>
		/// Attempts to get an asset at the given path </summary>
		/// <param name="pathType">Type of file path to fetch from</param>
		/// <param name="name">Name of asset</param>
		/// <param name="group">Group path asset is stored in</param>
		/// <param name="bytes">Asset bytes</param>
		/// <returns>True, if found </returns>
		private bool TryGetAsset(PathType pathType, string name, string group, out byte[] bytes)
		{
            bytes = null;
			//Get Asset from Resources folder
			if(pathType == PathType.Assetpath)
			{
				string path = GetPath(PathType.Assetpath, name, group);
	            
				TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
	            if (textAsset != null)
	            {
					bytes = textAsset.bytes; 
				}
				else
				{
					Log.Error("Storage", ErrorCode.ResourceNotLoaded,"Failed to load at path: " + path);
				}
			}
			//Filesystem
			else if(pathType == PathType.Filepath)
			{
				string path = GetPath(PathType.Filepath ,name, group);

				try 
				{
					bytes = File.ReadAllBytes(path);
				}
				catch(Exception e)
				{
					Log.Error("Storage", ErrorCode.PathNotFound
						,"Could not read file: " + e.Message);
				}
			}

			return (bytes != null);
		}


		/// <summary> Attempts to save asset at given path based on the serialiser being used </summary>
		/// <param name="bytes">bytes in asset</param>
		/// <param name="name">File to save to </param>
		/// <param name="group">Folder group</param>
		/// <returns>True if success</returns>
		private bool SaveAsset(byte[] bytes, string name, string group)
		{
			string destPath = GetPath(PathType.Filepath, name, group);
			return SaveAsset(bytes, destPath);
		}


		/// <summary> Attempts to save asset at given path based on the serialiser being used </summary>
		/// <param name="bytes">bytes in asset</param>
		/// <param name="destPath">Path to save to</param>
		/// <returns>True if success</returns>
		private bool SaveAsset(byte[] bytes, string destPath)
		{			
			try
			{
				if (bytes != null)
				{					
#if UNITY_EDITOR
					//to set Resources serialisation location, we need to set the assetpath
					UnityEditorPath path = new UnityEditorPath(destPath);

					//get data folder ath, check is doesn't exist
					if (!Directory.Exists(path.Folders))
					{
						Directory.CreateDirectory(path.Folders);
					}
					File.WriteAllBytes(path.FilePath, bytes);
					AssetDatabase.Refresh();
#endif
					return true;
				}
				else
				{
					Log.Error("Storage", ErrorCode.SerialiseFailed, "Cancelled save of bytes resource, saw byte array was empty: " + destPath);
					return false;
				}
			}
			catch (Exception e)
			{
				Log.Error("Storage", ErrorCode.EntryPointUnsupported, "Failed to save bytes resource at path: " + destPath + ". Caught Exception: " + e.Message + "\n\n" + e.StackTrace);
				return false;
			}
		}

		private string GetPrefKey(string name, string group)
		{
			StringBuilder str = new StringBuilder(this.StoragePrefPrefix);
			str.Append(".");
			str.Append(group);
			str.Append(".");
			str.Append(name);
			
			return str.ToString();
		}

		/// <summary> Gets path name based on data provided </summary>
		/// <param name="pathType">Type of path to build</param>
		/// <param name="name">Name of file</param>
		/// <param name="group">Group folder name</param>
		/// <returns>path string</returns>
		private string GetPath(PathType pathType, string name, string group)
		{
			//end result should be	"[ApplicationPath]/Assets/Resources/[Group]/[FileName].bytes
			StringBuilder str = new StringBuilder();
			if (pathType == PathType.Filepath)
			{
				str.Append(this._resourceFolderFileDestination);
			}
			str.Append(group);
			str.Append("/");
			str.Append(name);
			if (pathType == PathType.Filepath)
			{
				str.Append(".bytes");
			}
			return str.ToString();
		}
#endregion


		private string _resourceFolderFileDestination;
		private StorageFormat _format;
	}
}
