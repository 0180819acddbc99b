// Stand-in for Unity's Resources: loads assets from Assets/Resources under the working folder. A
// path names a file without its extension (matched without regard to case); the file formats are
// described in AssetReader.cs. A loaded asset is kept and returned again until it is unloaded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// The first file at that path whose asset is of the type asked for; for a prefab and a
        /// Component type, that component of the prefab's root. Null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string file in FindFiles(path))
            {
                Object asset = LoadFile(file);
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                GameObject go = asset as GameObject;
                if ((object)go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component c = go.GetComponent(systemTypeInstance);
                    if ((object)c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_loaded))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    s_loaded.Remove(pair.Key);
                }
            }
        }

        /// <summary>
        /// Forgets every loaded asset; the operation is done on the next frame.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            ClearCache();
            return new AsyncOperation();
        }

        internal static void ClearCache()
        {
            s_loaded.Clear();
        }

        static Object LoadFile(string file)
        {
            Object asset;
            if (!s_loaded.TryGetValue(file, out asset) || !asset)
            {
                asset = AssetReader.Read(file, File.ReadAllBytes(file));
                if (asset != null)
                {
                    s_loaded[file] = asset;
                }
            }
            return asset;
        }

        static List<string> FindFiles(string path)
        {
            List<string> files = new List<string>();
            string dir = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
            string[] parts = path.Split('/', '\\');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                dir = MatchDirectory(dir, parts[i]);
            }
            if (dir == null || !Directory.Exists(dir))
            {
                return files;
            }
            string[] all = Directory.GetFiles(dir);
            Array.Sort(all, StringComparer.Ordinal);
            foreach (string file in all)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase))
                {
                    files.Add(file);
                }
            }
            return files;
        }

        static string MatchDirectory(string dir, string name)
        {
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string entry in Directory.GetDirectories(dir))
            {
                if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
