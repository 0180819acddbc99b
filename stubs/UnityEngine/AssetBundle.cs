// Stand-in for Unity's AssetBundle and AssetBundleCreateRequest. Bundle format: a ZIP archive whose
// entries are asset files in the formats of AssetReader.cs (e.g. "UILoading.prefab",
// "Lua.asset"). mainAsset is the first file entry; Load(name) is the entry whose file name without
// extension matches name (without regard to case). Assets are read on first use and kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly List<ZipArchiveEntry> m_entries = new List<ZipArchiveEntry>();
        readonly Dictionary<ZipArchiveEntry, Object> m_loaded = new Dictionary<ZipArchiveEntry, Object>();
        ZipArchive m_archive;

        AssetBundle(ZipArchive archive)
        {
            m_archive = archive;
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                if (!entry.FullName.EndsWith("/"))
                {
                    m_entries.Add(entry);
                }
            }
        }

        /// <summary>
        /// The request is done on the second frame after this call.
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(CreateFromMemoryImmediate(binary));
        }

        /// <summary>
        /// Null, with an error logged, when the data is not a bundle.
        /// </summary>
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            try
            {
                return new AssetBundle(new ZipArchive(new MemoryStream(binary, false), ZipArchiveMode.Read));
            }
            catch (InvalidDataException e)
            {
                Debug.LogError("Can't load AssetBundle: " + e.Message);
                return null;
            }
        }

        public Object mainAsset
        {
            get { return m_entries.Count > 0 ? LoadEntry(m_entries[0]) : null; }
        }

        public Object Load(string name)
        {
            foreach (ZipArchiveEntry entry in m_entries)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(entry.Name), name, StringComparison.OrdinalIgnoreCase))
                {
                    return LoadEntry(entry);
                }
            }
            return null;
        }

        /// <summary>
        /// Closes the bundle, which then equals null. With unloadAllLoadedObjects the assets
        /// loaded from it are destroyed as well.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_loaded.Values)
                {
                    DestroyImmediate(asset);
                }
            }
            m_loaded.Clear();
            m_entries.Clear();
            m_archive.Dispose();
            DestroyNow();
        }

        Object LoadEntry(ZipArchiveEntry entry)
        {
            if (m_destroyed)
            {
                Debug.LogError("The AssetBundle has been unloaded.");
                return null;
            }
            Object asset;
            if (m_loaded.TryGetValue(entry, out asset))
            {
                return asset;
            }
            using (Stream stream = entry.Open())
            using (MemoryStream data = new MemoryStream())
            {
                stream.CopyTo(data);
                asset = AssetReader.Read(entry.Name, data.ToArray());
            }
            m_loaded[entry] = asset;
            return asset;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_bundle;
        int m_frames;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_bundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return m_bundle; }
        }

        internal override void Tick()
        {
            m_frames++;
            m_progress = m_frames >= 2 ? 1f : 0.5f;
            m_isDone = m_frames >= 2;
        }
    }
}
