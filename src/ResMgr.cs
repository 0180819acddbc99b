/*
 * Finds game assets in update bundles that were downloaded to the persistent data folder, and
 * falls back to Unity Resources when no such bundle exists. UpdateRes fetches the remote res.ver
 * list and downloads each changed file through DownloadRes and OnDownloadRes, checking each one by
 * crc before writing it. When every file succeeds it sets m_isUpdated, and every loader checks
 * that flag before it reads bundles. Static dictionaries cache opened bundles, decoded Lua and
 * table files, and looked-up objects, and ReleaseBundle empties the shared caches. Download
 * progress and failure pass between the coroutines through static fields instead of return values.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LuaInterface;
using System.Text;
using System;
using System.IO.Hashing;

public class ResMgr
{
    /// <summary>
    /// Only a fully successful UpdateRes sets this to true, and while it is false every loader goes
    /// straight to Resources.
    /// </summary>
    static bool		m_isUpdated	= false;

	private static ServerConfig	m_serverConfig	= null;
    private static VersionConfig m_versionConfig = null;
    private static AssetBundle m_uiBundle = null;
    private static AssetBundle m_atlasBundle = null;
    /// <summary>
    /// Filled once from the Lua.res bundle by LoadLua. Keys are lowercased, backslash-separated
    /// paths ending in ".lua".
    /// </summary>
    private static Dictionary<string,string> m_luaFiles = null;
    /// <summary>
    /// Filled once from the Table.res bundle by LoadTable. Keys are lowercased, backslash-separated
    /// paths ending in ".bytes".
    /// </summary>
    private static Dictionary<string, byte[]> m_tableFiles = null;
    /// <summary>
    /// Every loader checks this cache before loading. ReleaseBundle unloads each value and then
    /// clears the cache.
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> m_objMap = new Dictionary<string, UnityEngine.Object>();
    private static ResMap m_resMap = null;
	
	/// <summary>
	/// Holds the request most recently started by UpdateRes or OnDownloadRes, so UpdateRes reads
	/// each file's downloaded bytes from here after the coroutine finishes.
	/// </summary>
	public static WWW		m_www		= null;
	public static float		m_timeOut	= 0.0f;
	/// <summary>
	/// Serves as the shared failure flag. It is set on a stall, on a request error or on a crc
	/// mismatch, and UpdateRes stops when it is true.
	/// </summary>
	public static bool		m_isTimeOut	= false;	

	/// <summary>
	/// m_index and m_count are the 1-based position and the total number of files to download. Both
	/// appear in the loading window text.
	/// </summary>
	public static int		m_index		= 0;
	public static int		m_count		= 0;

	/// <summary>
	/// These hold byte counts for the current file, for the files already finished and for the
	/// whole update. For example, 512000 finished out of 2048000 shows as "500KB/2000KB".
	/// </summary>
	public static int		m_curDownloadingFileSize			= 0;
	public static int		m_nowDownloadingFilesSize			= 0;
	public static int		m_totalDownloadingFilesSize			= 0;

	/// <summary>
	/// Loads the asset on first use and returns the same instance on every later call.
	/// </summary>
	public static ServerConfig	GetServerConfig()
	{
		if(null == m_serverConfig)
		{
			m_serverConfig	= Resources.Load<ServerConfig>("ServerConfig");
		}
		
		return m_serverConfig;
	}

    /// <summary>
    /// Picks the newer of the built-in config and the downloaded one by comparing the dot-separated
    /// parts numerically in order. For example, built-in "1.2.9" against downloaded "1.3.0" is
    /// equal at the first part and 2 &lt; 3 at the second, so the downloaded version wins. When the
    /// two are equal the built-in config is returned. Both strings need at least three numeric
    /// parts.
    /// </summary>
    public static VersionConfig GetVersionConfig()
    {
        VersionConfig versionConfigRes = LoadVersionConfigFromResources("Version/", 
                                                                        "VersionConfig.asset") as VersionConfig;
        VersionConfig versionConfigAsset = LoadVersionConfigFromAssetBundle("Version/", 
                                                                            "VersionConfig.asset") as VersionConfig;

        // With no downloaded config bundle, the built-in config is used directly.
        if (null == versionConfigAsset)
        {

            m_versionConfig = versionConfigRes;
            return m_versionConfig;
        }

        // Copies only Version into a new object so that the bundle, and the asset inside it, can
        // be unloaded straight away.
        VersionConfig versionDownloaded = new VersionConfig();
        versionDownloaded.Version = versionConfigAsset.Version;
        if (null != versionConfigAsset)
        {
            // The bundle is cached under the stripped name "VersionConfig", so UnloadAssetBundle
            // finds it by falling back to the name without its extension.
            UnloadAssetBundle("VersionConfig.asset");
        }

        string[] resVersions = versionConfigRes.Version.Split('.');
        string[] dlVersions = versionDownloaded.Version.Split('.');
        if (int.Parse(resVersions[0]) > int.Parse(dlVersions[0]))
        {
            m_versionConfig = versionConfigRes;
            return m_versionConfig;
        }
        else if (int.Parse(resVersions[0]) < int.Parse(dlVersions[0]))
        {
            m_versionConfig = versionDownloaded;
            return m_versionConfig;
        }
        if (int.Parse(resVersions[1]) > int.Parse(dlVersions[1]))
        {
            m_versionConfig = versionConfigRes;
            return m_versionConfig;
        }
        else if (int.Parse(resVersions[1]) < int.Parse(dlVersions[1]))
        {
            m_versionConfig = versionDownloaded;
            return m_versionConfig;
        }
        if (int.Parse(resVersions[2]) > int.Parse(dlVersions[2]))
        {
            m_versionConfig = versionConfigRes;
            return m_versionConfig;
        }
        else if (int.Parse(resVersions[2]) < int.Parse(dlVersions[2]))
        {
            m_versionConfig = versionDownloaded;
            return m_versionConfig;
        }

        m_versionConfig = versionConfigRes;
        return m_versionConfig;
    }

    private static UnityEngine.Object LoadVersionConfigFromResources(string folder, string fileName)
    {
        UnityEngine.Object go = null;
        if (m_objMap.TryGetValue(folder + fileName, out go))
        {
            return go;
        }
        if (null != go)
        {
            return go;
        }

        // Resources.Load paths have no extension, so "VersionConfig.asset" becomes
        // "VersionConfig".
        int sIndex = fileName.LastIndexOf(".");
        if (-1 != sIndex)
        {
            fileName = fileName.Substring(0, sIndex);
        }
        if (null == go)
        {
            go = Resources.Load(folder + fileName);
        }
        return go;
    }

    private static UnityEngine.Object LoadVersionConfigFromAssetBundle(string folder, string fileName)
    {
        UnityEngine.Object go = null;
        if (m_objMap.TryGetValue(folder + fileName, out go))
        {
            return go;
        }
        if (null != go)
        {
            return go;
        }

        int sIndex = fileName.LastIndexOf(".");
        if (-1 != sIndex)
        {
            fileName = fileName.Substring(0, sIndex);
        }

        // The bundle name is the bare file name. LoadAssetBundle lowercases it and adds ".res",
        // giving "versionconfig.res".
        AssetBundle ab = LoadAssetBundle(fileName);

        if (null != ab)
        {
            go = ab.mainAsset;
            return go;
        }
        return go;
    }
    
    /// <summary>
    /// Unload(false) frees the bundle data but keeps any atlas objects already loaded from it.
    /// </summary>
    public static void ReleaseUIRes()
    {
        if (null != m_atlasBundle)
        {
            m_atlasBundle.Unload(false);
        }

    }
    /// <summary>
    /// Holds every bundle opened by LoadAssetBundle, keyed by the name it was requested with. It
    /// prevents the same file from being opened twice.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_assetMap = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Frees every cached object and every bundle in m_assetMap. The UI and atlas bundles were
    /// removed from the map when they were opened, so they survive this call.
    /// </summary>
    public static void ReleaseBundle()
    {
        Debug.Log("ReleaseBundle");
        foreach (KeyValuePair<string, UnityEngine.Object> pair in m_objMap)
        {
            Resources.UnloadAsset(pair.Value);
            Debug.Log("Release " + pair.Key);
        }

        m_objMap.Clear();

        foreach (KeyValuePair<string, AssetBundle> pair in m_assetMap)
        {
            Debug.Log("Release " + pair.Key);
            pair.Value.Unload(true);
        }
        m_assetMap.Clear();
    }

    public static GameObject LoadUI(string prefabName)
    {
        // Builds m_resMap lazily from the persisted res.ver on the first UI or atlas load. If the
        // file is missing, the map stays empty and everything falls back to Resources.
        string verInfoFile = Application.persistentDataPath + "/res.ver";
        if (null == m_resMap)
        {
            m_resMap = new ResMap();
            if (File.Exists(verInfoFile))
            {
                m_resMap.Load(verInfoFile);
            }
        }

        // If "ui.res" was never downloaded, the prefab comes from Resources.
        if (!m_resMap.Check("ui.res"))
        {
            return LoadRes("Prefabs/UI/", prefabName + ".prefab") as GameObject;
        }

        // The atlas bundle is opened before the UI bundle.
        if (m_isUpdated && null == m_atlasBundle)
        {
            m_atlasBundle = LoadAssetBundle("atlas.res");
            if (null == m_atlasBundle)
            {
                Debug.LogWarning("atlas");
            }
            else
            {
                // Taking the bundle out of m_assetMap keeps ReleaseBundle from unloading it,
                // because the bundle now lives in its own field.
                m_assetMap.Remove("atlas.res");
            }
        }

        if (m_isUpdated && null == m_uiBundle)
        {
            m_uiBundle = LoadAssetBundle("UI.res");
            if (null != m_uiBundle)
            {
                m_assetMap.Remove("UI.res");
            }
        }

        if (null != m_uiBundle)
        {
            Debug.Log(prefabName);
            // When the prefab is not in the UI bundle, loading falls through to Resources below.
            UnityEngine.Object go = m_uiBundle.Load(prefabName);
            if (null != go)
            {
                return go as GameObject;
            }
        }

        return LoadRes("Prefabs/UI/", prefabName + ".prefab") as GameObject;
    }
    public static void EnabledBoxCollider(GameObject _go, bool beShow)
    {
        // Only BoxColliders on this object are changed. Children are not touched.
        Component[] cs = _go.GetComponents(typeof(BoxCollider));
        foreach (Component c in cs)
        {
            ((BoxCollider)c).enabled = beShow;
        }
    }

    public static void AddToggleObjects(UIToggledObjects toggle, GameObject _go)
    {
        toggle.activate.Add(_go);
    }

    /// <summary>
    /// Removes every case-insensitive match of the listed fragments, and every digit, so that
    /// variants share one base name. For example, "m_Hero01" becomes "Hero".
    /// </summary>
    public static string GetResPath(string filePath)
    {
        string pattern = "m_|_ZhaoHuan|_m|_b|_green|_purple|_op|_brown|_red|\\d";
        return Regex.Replace(filePath, pattern, string.Empty, RegexOptions.IgnoreCase);
    }
    
	public static GameObject LoadPlayer(string prefabName)
	{
        // The name is the part after the last "/". With no "/" it stays empty, and the preloads
        // ask for "_materials" and "_controller".
        int sIndex = prefabName.LastIndexOf("/");
        string name = string.Empty;
        if (-1 != sIndex)
        {
            name = prefabName.Substring(sIndex + 1, prefabName.Length - sIndex - 1);
        }

        name = GetResPath(name);
        // These results are discarded. The calls open the matching bundles into m_assetMap before
        // the prefab is loaded.
        LoadRes(string.Empty, name + "_materials.materials");
        LoadRes(string.Empty, name + "_controller.controller");
		return LoadRes("Prefabs/Player/", prefabName + ".prefab") as GameObject;
	}
    public static GameObject LoadActor(string prefabPath)
    {
        int sIndex = prefabPath.LastIndexOf("/");
        string name = string.Empty;
        if (-1 != sIndex)
        {
            name = prefabPath.Substring(sIndex + 1, prefabPath.Length - sIndex - 1);
        }

        name = GetResPath(name);
        LoadRes(string.Empty, name + "_materials.materials");
        LoadRes(string.Empty, name + "_controller.controller");
        return LoadRes("Prefabs/", prefabPath + ".prefab") as GameObject;
    }

    
	public static UIAtlas LoadUIAtlas(string atlasName)
    {
        string verInfoFile = Application.persistentDataPath + "/res.ver";
        if (null == m_resMap)
        {
            m_resMap = new ResMap();
            if (File.Exists(verInfoFile))
            {
                m_resMap.Load(verInfoFile);
            }
        }

        // This follows the same path as LoadUI but checks "atlas.res". A missing prefab or a
        // prefab without a UIAtlas gives null.
        if (!m_resMap.Check("atlas.res"))
        {

            GameObject go = LoadRes("Prefabs/Atlas/", atlasName + ".prefab") as GameObject;
            if (null != go) 
            {
                return go.GetComponent<UIAtlas>();
            }
            else
            {
                return null;
            }
        }

        if (m_isUpdated && null == m_atlasBundle)
        {
            m_atlasBundle = LoadAssetBundle("atlas.res");
            if (null != m_atlasBundle)
            {
                m_assetMap.Remove("atlas.res");
            }
        }
        
        if (null != m_atlasBundle)
        {
            Debug.Log(atlasName);
            GameObject go = m_atlasBundle.Load(atlasName) as GameObject;
            if (null != go)
            {
                return go.GetComponent<UIAtlas>();
            }
        }

		GameObject goRes = LoadRes("Prefabs/Atlas/", atlasName + ".prefab") as GameObject;
        if (null != goRes)
        {
            return goRes.GetComponent<UIAtlas>();
        }

        return null;
    }
    public static Texture LoadTexture(string textureName)
    {
        UnityEngine.Object go = null;
        // The cache key uses the same "Image/" prefix that LoadRes builds.
        if (m_objMap.TryGetValue("Image/" + textureName, out go))
        {
            return go as Texture;
        }
		go = LoadRes("Image/", textureName);
        if (go != null)
        {
            return go as Texture;
        }
        return null;
    }
    public static Material LoadMaterial(string materialName)
    {
        UnityEngine.Object go = null;
        if (m_objMap.TryGetValue("Image/" + materialName, out go))
        {
            return go as Material;
        }
		go = LoadRes("Image/", materialName);
        if (go != null)
        {
            return go as Material;
        }
        return null;
    }
    public static AudioClip LoadAudio(string audioName)
    {
        UnityEngine.Object go = null;
        if (m_objMap.TryGetValue("Audio/" + audioName, out go))
        {
            return go as AudioClip;
        }
		go = LoadRes("Audio/", audioName);
        if (go != null)
        {
            return go as AudioClip;
        }

		Debug.LogWarning("Failed to load " + audioName);
        return null;
    }
    
    /// <summary>
    /// Tries bundled or on-disk Lua text first. An empty result falls back to the Resources copy,
    /// which can be null.
    /// </summary>
    public static byte[] LoadLuaBytes(string fileName)
    {
        string text = LoadLua(fileName);
        if (!string.IsNullOrEmpty(text))
        {
			return Encoding.UTF8.GetBytes(text);
        }
        return LoadResLua(fileName);
    }
    /// <summary>
    /// Turns "Game/Main.lua" into the lookup key "game\main.lua". If the bundled map is missing or
    /// the key is absent, it reads Assets/Lua/Game/Main.lua relative to the working directory. If
    /// that fails too, it returns an empty string.
    /// </summary>
    public static string LoadLua(string fileName)
    {
        if (fileName.EndsWith(".lua"))
        {
            fileName = fileName.Substring(0, fileName.LastIndexOf(".lua"));
        }

        if (m_isUpdated && null == m_luaFiles)
        {
			AssetBundle ab = LoadAssetBundle("Lua.res");
            if (null != ab)
            {
                // The bundle's main asset holds a count followed by that many name and content
                // string pairs.
                BytesHolder bh = ab.mainAsset as BytesHolder;
                BinaryHelper br = new BinaryHelper(bh.Info);
                int fileCount = br.ReadInt();
                m_luaFiles = new Dictionary<string, string>();
                for(int i = 0; i < fileCount; i++)
                {
                    string name	= br.ReadString();
                    string content = br.ReadString();
                    m_luaFiles.Add(name, content);
                }
				// The bundle is unloaded after decoding because the dictionary now holds all of
				// its content.
				UnloadAssetBundle("Lua.res");
            }
        }
        if (null != m_luaFiles)
        {
			fileName = fileName.Replace("/", "\\");
			string content = string.Empty;
			if (m_luaFiles.TryGetValue (fileName.ToLower () + ".lua", out content))
			{
				return content;
			}

			Debug.LogWarning (fileName);
        }

        // Any IO failure, such as a missing file, is swallowed and ends in the empty string below.
        try
        {
			using (FileStream fs = new FileStream ("Assets/Lua/" + fileName.Replace("\\", "/") + ".lua", FileMode.Open))
			{
                byte[] bytes = new byte[(int)fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();
				return Encoding.UTF8.GetString (bytes);
            }
        }
        catch (Exception)
        {
        }

        return string.Empty;
    }
    public static byte[] LoadResLua(string fileName)
    {
		TextAsset script = Resources.Load<TextAsset>("Lua/" + fileName);
        if (null == script)
        {
            return null;
        }
        return script.bytes;
    }
    //load SDKConfig
    public static string LoadSDKConfig(string fileName)
    {
        // The text is copied before the asset is unloaded so the returned string remains valid.
        TextAsset script = LoadRes(string.Empty, fileName) as TextAsset;
        if (null != script)
        {
            string s = script.ToString();
            Resources.UnloadAsset(script);
            return s;
        }
        return null;
    }

    public static string LoadRSAKey()
    {
        TextAsset script = LoadRes(string.Empty, "rsa_public_key.txt") as TextAsset;
        if (null != script)
        {
            string s = script.ToString();
            Resources.UnloadAsset(script);
            return s;
        }
        return null;
    }

    /// <summary>
    /// Works like LoadLua, except the content is raw bytes with the key suffix ".bytes". The
    /// fallback is the Resources copy under "Tables/", which is unloaded after its bytes are taken.
    /// </summary>
    public static byte[]  LoadTable(string configName)
    {
        if (m_isUpdated && null == m_tableFiles)
        {
			AssetBundle ab = LoadAssetBundle("Table.res");
            if (null != ab)
            {
                BytesHolder bh = ab.mainAsset as BytesHolder;
                BinaryHelper br = new BinaryHelper(bh.Info);
                int fileCount = br.ReadInt();
                m_tableFiles = new Dictionary<string, byte[]>();
                for (int i = 0; i < fileCount; i++)
                {
                    string name = br.ReadString();
                    byte[] content = br.ReadBytes();
                    m_tableFiles.Add(name, content);
                }
				UnloadAssetBundle("Table.res");
            }
        }
        if (null != m_tableFiles)
        {
            byte[] content;
			if (m_tableFiles.TryGetValue(configName.Replace("/", "\\").ToLower() + ".bytes", out content))
            {
                return content;
            }

            Debug.LogWarning(configName);
        }


		TextAsset script = LoadRes ("Tables/", configName + ".bytes") as TextAsset;
        if (null != script)
        {
            byte[] bytes = script.bytes;
            Resources.UnloadAsset(script);
            return bytes;
        }
        return null;
    }

    public static GameObject LoadSpawn(string fileName)
    {
		return LoadRes("Prefabs/Spawns/", fileName + ".prefab") as GameObject;
    }

    public static GameObject LoadCamera(string fileName)
    {
		return LoadRes("Prefabs/Cameras/", fileName + ".prefab") as GameObject;
    }
    
	/// <summary>
	/// After checking the cache, strips the extension. When updated, it tries a bundle named by the
	/// bare file name only, with the folder ignored, and returns its main asset. Otherwise it uses
	/// Resources with the folder. For example, ("Prefabs/UI/", "Login.prefab") tries login.res,
	/// then Resources "Prefabs/UI/Login".
	/// </summary>
	private static UnityEngine.Object LoadRes(string folder, string fileName)
	{
		UnityEngine.Object go = null;
		if (m_objMap.TryGetValue(folder + fileName, out go))
		{
			return go;
		}
		if (null != go)
		{
			return go;
		}

		int	index	= fileName.LastIndexOf(".");
		if (-1 != index)
		{
			fileName	= fileName.Substring(0, index);
		}
		if (m_isUpdated)
		{
			AssetBundle ab = LoadAssetBundle(fileName);
			if (null != ab)
			{
				go = ab.mainAsset;
				return go;
			}
		}
		
		if (null == go)
		{
			go = Resources.Load (folder + fileName);
		}
		return go;
	}

	/// <summary>
	/// Runs as a coroutine and reports its outcome only through m_isTimeOut, so callers check that
	/// flag after it finishes.
	/// </summary>
	public static IEnumerator UpdateRes()
	{
		var window = UIManager.Instance.ShowWindow("UILoading") as UILoading;
		if (window != null)
		{
			window.SetText("Check Res version!");
			window.SetBack(false);
		}
		
		Debug.Log ("UpdateRes URL: " + CalvotorManager.Instance.GetResUpdateURL());
		string prePath = CalvotorManager.Instance.GetResUpdateURL();

		string verInfoFile = Application.persistentDataPath + "/res.ver";
		ResMap oldResMap = new ResMap();
		if (File.Exists (verInfoFile))
		{
			oldResMap.Load(verInfoFile);
		}
        
        ResMap innerResMap = new ResMap();
		// The built-in list drops lua.res and table.res, so those files are always compared
		// against the server's entries.
		TextAsset resVer = Resources.Load<TextAsset> ("resver");
		if (null != resVer) 
		{
			innerResMap.Load(resVer.bytes);
			innerResMap.Remove("lua.res");
			innerResMap.Remove("table.res");
        }
        //更新的版本号比inner小
        if(innerResMap.Version > oldResMap.Version)
        {
            oldResMap = innerResMap;
        }

		// An error fetching the remote list stops the update with m_isTimeOut set and leaves
		// m_isUpdated false.
		m_www = new WWW (prePath + "res.ver");
		while (!m_www.isDone)
		{
			if (window != null)
			{
				window.SetProgress(m_www.progress);
			}
			yield return new WaitForFixedUpdate();
		}
		m_isTimeOut = !string.IsNullOrEmpty(m_www.error);
		if (m_isTimeOut)
		{
			yield break;
		}
		ResMap resMap = new ResMap ();
		resMap.Load (m_www.bytes);
        //更新后的版本号
        oldResMap.Version = resMap.Version;

		// The files to download are the entries in the remote list that differ from the local
		// record.
		ResMap diffMap = oldResMap.CheckWith (resMap);
		m_count = diffMap.Count ();
		m_index = 0;

		m_curDownloadingFileSize			= 0;
		m_nowDownloadingFilesSize			= 0;
		m_totalDownloadingFilesSize			= 0;

		// All sizes are added up first so that the progress text can show a fixed total.
		foreach (KeyValuePair<string, ResInfo> pair in diffMap) 
		{
			m_totalDownloadingFilesSize	+= pair.Value.length;
		}

		foreach (KeyValuePair<string, ResInfo> pair in diffMap)
		{
            m_index++;
			string finalFile = Application.persistentDataPath + "/" + pair.Key;
			// Rejects keys that resolve outside the data folder, such as "../x.res", before
			// anything is downloaded or written.
			if (!IsInsideFolder(Application.persistentDataPath, finalFile))
			{
				Debug.LogWarning("Skip res outside data folder: " + pair.Key);
				continue;
			}
			m_curDownloadingFileSize	= pair.Value.length;
			// DownloadRes is passed 2 retries, so each file gets at most three attempts.
			yield return MainGame.Instance.StartCoroutine( DownloadRes (prePath + pair.Key,2));
			if (m_isTimeOut)
			{
				break;
			}

			m_nowDownloadingFilesSize	+= pair.Value.length;
			if (window != null)
			{
				window.SetText(m_index + "/" + m_count + " (" + m_nowDownloadingFilesSize/1024 + "KB/" + m_totalDownloadingFilesSize/1024 + "KB)");
			}

			// After a successful download, m_www holds that file's request, as OnDownloadRes
			// replaced it.
			if (null != m_www)
			{
				// A file that does not match its listed crc fails the update as a failed download does.
				if (Crc32.HashToUInt32(m_www.bytes) != pair.Value.crc)
				{
					m_isTimeOut = true;
					break;
				}
				if (File.Exists (finalFile))
				{
					File.Delete(finalFile);
				}
				FileStream resStream = File.Create (finalFile);
				resStream.Write (m_www.bytes, 0, m_www.bytes.Length);
				resStream.Close ();

				oldResMap.Add(pair.Key, pair.Value.crc, pair.Value.length);
				// res.ver is saved after every file, so an interrupted update keeps the files it
				// already finished.
				oldResMap.Save (verInfoFile);

				Debug.Log (finalFile);
			}
		}

		// This runs only when every file arrived intact. The reloaded list becomes the reference
		// for later Check calls, and Lua loading is routed through the bundles.
		if (!m_isTimeOut)
		{
			string newVerInfoFile = Application.persistentDataPath + "/res.ver";
			ResMap newResMap = new ResMap();
			if (File.Exists(newVerInfoFile))
			{
				newResMap.Load(newVerInfoFile);
			}

			if (null == m_resMap)
			{
				m_resMap = new ResMap();
			}
			m_resMap = newResMap;
			m_isUpdated = true;
            LuaStatic.Load = LoadLuaBytes;
		}
	}

	private static bool IsInsideFolder(string baseFolder, string path)
	{
		// A trailing separator is added so that a sibling folder such as "/data/appX" does not
		// pass as inside "/data/app".
		string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string full = Path.GetFullPath(path);
		return full.StartsWith(root, StringComparison.Ordinal);
	}

	/// <summary>
	/// Makes one attempt, then retries while m_isTimeOut is still set, up to retryCount more times.
	/// </summary>
	public static IEnumerator DownloadRes (string resURL, int retryCount)
	{
		yield return MainGame.Instance.StartCoroutine (OnDownloadRes (resURL));
		if (m_isTimeOut) 
		{
			int innerIndex = 0;
			while(m_isTimeOut && innerIndex < retryCount)
			{
				yield return MainGame.Instance.StartCoroutine (OnDownloadRes (resURL));
				innerIndex++;
			}
		}
	}

	/// <summary>
	/// Starts a fresh request and resets the stall timer and failure flag. The request fails once
	/// progress stays unchanged for more than 6 seconds, counted in fixedDeltaTime steps (about 300
	/// steps at 0.02), or once the request reports an error.
	/// </summary>
	public static IEnumerator OnDownloadRes (string resURL)
	{
		Debug.Log("OnDownloadRes resURL: " + resURL);
		m_www = new WWW (resURL);
		float progress	= 0.0f;
		m_timeOut		= 0.0f;
		m_isTimeOut = false;

		int curLength = 0;
		while (!m_isTimeOut && !m_www.isDone && string.IsNullOrEmpty(m_www.error))
		{
			var window = UIManager.Instance.LookupWindow("UILoading") as UILoading;
			if (window != null)
			{
				window.SetProgress(m_www.progress);

				// The current file's partial progress is estimated from its listed size, so that
				// the text moves smoothly between finished files.
				curLength = (int)(m_curDownloadingFileSize * m_www.progress);
				window.SetText(m_index + "/" + m_count + " (" + (m_nowDownloadingFilesSize + curLength)/1024 + "KB/" + m_totalDownloadingFilesSize/1024 + "KB)");
			}

			if (progress == m_www.progress)
			{
				m_timeOut	+= Time.fixedDeltaTime;
				if (m_timeOut > 6)
				{
					m_isTimeOut	= true;
				}
			}
			else
			{
				m_timeOut	= 0.0f;
			}
			progress		= m_www.progress;

			yield return new WaitForFixedUpdate();
		}
		if (!string.IsNullOrEmpty(m_www.error ))
		{
			Debug.LogError("OnDownloadRes Download Resource List Error: " + m_www.error);
			m_isTimeOut = true;
		}
	}

	//Load特效
	public static GameObject LoadEffect(string prefabName)
	{
		return LoadRes("Prefabs/Effects/", prefabName + ".prefab") as GameObject;
	}

	/// <summary>
	/// Maps a name to the persistent data folder by replacing "/" with "_", lowercasing and adding
	/// ".res". For example, "UI.res" becomes ".../ui.res". The whole file is read into memory and
	/// the bundle is cached under the name as requested.
	/// </summary>
	private static AssetBundle LoadAssetBundle(string assetBundleName)
	{
		AssetBundle ab = null;
		if (m_assetMap.TryGetValue(assetBundleName, out ab))
		{
			Debug.Log("Maped asset " + assetBundleName);
			return ab;
		}

		string replacedName = assetBundleName.Replace("/", "_");
		string assetPath	= Application.persistentDataPath + "/" + replacedName.ToLower();
		if (!assetPath.EndsWith (".res"))
		{
			assetPath	+= ".res";
		}
		
		if (System.IO.File.Exists(assetPath))
		{
			using (FileStream fs = File.OpenRead(assetPath))
			{
				byte[] bytes = new byte[fs.Length];
				fs.Read(bytes, 0, (int)fs.Length);
				ab = AssetBundle.CreateFromMemoryImmediate(bytes);
				bytes = null;

				m_assetMap.Add(assetBundleName, ab);
				return ab;
			}
		}
		else
		{
			// When a name with a folder has no file, it retries with just the file name. For
			// example, "a/Hero.prefab" becomes "Hero".
			if (assetBundleName.Contains ("/"))
			{
				string fileName = Path.GetFileNameWithoutExtension(assetBundleName);
				return LoadAssetBundle(fileName);
			}
			Debug.LogWarning(assetPath + " not exist");
		}
		return null;
	}
	
	/// <summary>
	/// A name that is not cached is retried without its extension, which matches bundles that were
	/// opened by a stripped name.
	/// </summary>
	private static void UnloadAssetBundle(string assetBundleName)
	{
		AssetBundle ab = null;
		if (m_assetMap.TryGetValue(assetBundleName, out ab))
		{
			ab.Unload(true);
			m_assetMap.Remove(assetBundleName);
		}
		else
		{
			string fileName = Path.GetFileNameWithoutExtension(assetBundleName);
			UnloadAssetBundle(fileName);
		}
	}
}
