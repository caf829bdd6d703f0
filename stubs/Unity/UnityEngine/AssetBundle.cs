// Stand-in for UnityEngine.AssetBundle (Unity engine). A bundle here is a zip archive of asset files; an asset is
// found by its file name without extension (or its path in the archive), case-insensitively. LoadAsset gives a
// TextAsset of an entry's bytes; scenes are the entries ending in ".unity".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>();

        AssetBundle() { }

        internal static AssetBundle Open(string name, byte[] data)
        {
            var bundle = new AssetBundle { name = name };
            using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                foreach (var entry in zip.Entries.Where(e => e.Name.Length > 0))
                    using (var stream = entry.Open())
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        bundle.m_Entries[entry.FullName] = copy.ToArray();
                    }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            if (type != typeof(TextAsset) && type != typeof(Object)) return null;
            foreach (var entry in m_Entries)
                if (string.Equals(entry.Key, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(entry.Key), name, StringComparison.OrdinalIgnoreCase))
                    return new TextAsset(entry.Value) { name = Path.GetFileNameWithoutExtension(entry.Key) };
            return null;
        }

        public string[] GetAllScenePaths()
        {
            return m_Entries.Keys.Where(k => k.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        // The bundle is gone (counts as null); assets loaded from it stay usable.
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Entries.Clear();
            m_Destroyed = true;
        }
    }
}
