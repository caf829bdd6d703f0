/*
 * Path helpers that search a folder tree for files by extension or by name. They skip any file
 * whose directory path contains one of the ignored folder names, case-insensitively. Found paths
 * come back with forward slashes, and absolute paths can be turned into project-relative ones that
 * start with Assets. The default scene and rule folders are built from Application.dataPath.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace PRIBEVAN
{
    public static class FileSystemUtilities
    {
        /// <summary>
        /// Matched as substrings of the lower-cased directory part, so a folder such as
        /// MyIgnoredStuff also matches Ignore.
        /// </summary>
        public static readonly string[] IgnoreFolderNames = new string[]
        {
            "Ignore",
            "TestScenes"
        };

        public static readonly string DefaultSceneFolder = (Application.dataPath + "/Scenes");
        public static readonly string DefaultRuleFolder = (Application.dataPath + "/Resources/Rules");

        public static string FileToAssetPath(string filePath)
        {
            if(filePath.StartsWith("Assets"))
            {
                return filePath;
            }

            // Strips the data path and prefixes Assets: with dataPath C:/Game/Assets, the path
            // C:/Game/Assets/Scenes/A.unity becomes Assets/Scenes/A.unity.
            return "Assets" + filePath.Replace(Application.dataPath, string.Empty);
        }

        public static bool IsInIgnoredFolder(string path)
        {
            var lastForward = path.LastIndexOf("/");
            var lastBackslash = path.LastIndexOf("\\");
            // The directory part ends at whichever separator comes last, so the file name itself
            // is never tested: Assets/Ignore/a.txt matches, but Assets/Ignore.txt does not.
            var valueOfLargest = lastForward > lastBackslash ? lastForward : lastBackslash;

            bool isInIgnoreList = false;
            foreach(var ignore in IgnoreFolderNames)
            {
                if(path.Substring(0, valueOfLargest).ToLowerInvariant().Contains(ignore.ToLowerInvariant()))
                {
                    isInIgnoreList = true;
                    break;
                }
            }
            return isInIgnoreList;
        }

        private static string GetMetaFilePath(string dirPath)
        {
            return dirPath + ".meta";
        }

        public static bool IsMetaFile(string path)
        {
            return path.EndsWith(".meta");
        }

        public static List<string> FindFilesInDirectories(string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
            var paths = new List<string>();
            if(!Directory.Exists(folderPath))
            {
                return paths;
            }

            // Every file is listed and then filtered; with the default AllDirectories this walks
            // every subfolder.
            var filePaths = Directory.GetFiles(folderPath, "*.*", depth);

            foreach(var filePath in filePaths)
            {
                // EndsWith is a plain suffix test, so an extension given as txt also matches
                // notes.mytxt.
                if(IsInIgnoredFolder(filePath) == false && filePath.EndsWith(extension))
                {
                    // Backslashes become forward slashes, so callers get one path style on every
                    // platform.
                    paths.Add(filePath.Replace("\\", "/"));
                }
            }
            return paths;
        }

        public static List<string> FindFilesInDirectoriesNotInc(string folderPath, string notIncExtension, SearchOption depth = SearchOption.AllDirectories)
        {
            var paths = new List<string>();
            if(!Directory.Exists(folderPath))
            {
                return paths;
            }

            var filePaths = Directory.GetFiles(folderPath, "*.*", depth);

            foreach(var filePath in filePaths)
            {
                // Same walk as FindFilesInDirectories, but keeps every file that does not end with
                // the given suffix, for example everything except .meta files.
                if(IsInIgnoredFolder(filePath) == false && !filePath.EndsWith(notIncExtension))
                {
                    paths.Add(filePath.Replace("\\", "/"));
                }
            }
            return paths;
        }

        public static string FindFileInDirectories(string name, string folderPath, string extension, SearchOption depth = SearchOption.AllDirectories)
        {
            var path = string.Empty;
            // The extension is given without its dot: name Level1 and extension json look for
            // Level1.json.
            string finderName = name + "." + extension;
            if(!Directory.Exists(folderPath))
            {
                // A missing folder returns null, while a search that finds nothing returns the
                // empty string, so callers must check for both.
                return null;
            }

            var filePaths = Directory.GetFiles(folderPath, "*.*", depth);

            foreach(var filePath in filePaths)
            {
                var lastForward = filePath.LastIndexOf("/");
                var lastBackslash = filePath.LastIndexOf("\\");
                var valueOfLargest = lastForward > lastBackslash ? lastForward : lastBackslash;

                bool isInIgnoreList = false;
                // Repeats the IsInIgnoredFolder test inline.
                foreach(var ignore in IgnoreFolderNames)
                {
                    if(filePath.Substring(0, valueOfLargest).ToLowerInvariant().Contains(ignore.ToLowerInvariant()))
                    {
                        isInIgnoreList = true;
                        break;
                    }
                }

                if(isInIgnoreList)
                {
                    continue;
                }

                // A suffix match on the whole path, so Level1.json also matches OtherLevel1.json;
                // the first hit in GetFiles order wins.
                if(filePath.EndsWith(finderName))
                {
                    path = filePath.Replace("\\", "/");
                    break;
                }
            }
            return path;
        }
    }
}
