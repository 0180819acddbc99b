/*
 * Exposes the static members of ResMgr to Lua scripts through LuaInterface. Register builds one
 * table of callable functions and one of field accessors, then hands both to
 * LuaScriptMgr.RegisterLib under the name ResMgr. Each function reads its arguments off the Lua
 * stack by position, forwards them to the matching static ResMgr member, pushes any result back
 * and returns how many values it pushed. The field accessors read and write ResMgr's static
 * download and timeout state directly, so every Lua caller shares one copy of it. New is the only
 * entry that creates a ResMgr instance; the other functions call through the type and use no
 * instance.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class ResMgrWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(ResMgr);

	/// <summary>
	/// Must run against a live Lua state before any script refers to ResMgr, because the library
	/// table is created only here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// The string in each entry is the name Lua code calls, so renaming one breaks the scripts
		// that use it even though the C# side still compiles; New maps to _CreateResMgr rather
		// than to a method of the same name.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetServerConfig", GetServerConfig),
			new LuaMethod("GetVersionConfig", GetVersionConfig),
			new LuaMethod("ReleaseUIRes", ReleaseUIRes),
			new LuaMethod("ReleaseBundle", ReleaseBundle),
			new LuaMethod("LoadUI", LoadUI),
			new LuaMethod("EnabledBoxCollider", EnabledBoxCollider),
			new LuaMethod("AddToggleObjects", AddToggleObjects),
			new LuaMethod("GetResPath", GetResPath),
			new LuaMethod("LoadPlayer", LoadPlayer),
			new LuaMethod("LoadActor", LoadActor),
			new LuaMethod("LoadUIAtlas", LoadUIAtlas),
			new LuaMethod("LoadTexture", LoadTexture),
			new LuaMethod("LoadMaterial", LoadMaterial),
			new LuaMethod("LoadAudio", LoadAudio),
			new LuaMethod("LoadLuaBytes", LoadLuaBytes),
			new LuaMethod("LoadLua", LoadLua),
			new LuaMethod("LoadResLua", LoadResLua),
			new LuaMethod("LoadSDKConfig", LoadSDKConfig),
			new LuaMethod("LoadRSAKey", LoadRSAKey),
			new LuaMethod("LoadTable", LoadTable),
			new LuaMethod("LoadSpawn", LoadSpawn),
			new LuaMethod("LoadCamera", LoadCamera),
			new LuaMethod("UpdateRes", UpdateRes),
			new LuaMethod("DownloadRes", DownloadRes),
			new LuaMethod("OnDownloadRes", OnDownloadRes),
			new LuaMethod("LoadEffect", LoadEffect),
			new LuaMethod("New", _CreateResMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry pairs a getter with a setter, so every listed field is both readable and
		// writable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_www", get_m_www, set_m_www),
			new LuaField("m_timeOut", get_m_timeOut, set_m_timeOut),
			new LuaField("m_isTimeOut", get_m_isTimeOut, set_m_isTimeOut),
			new LuaField("m_index", get_m_index, set_m_index),
			new LuaField("m_count", get_m_count, set_m_count),
			new LuaField("m_curDownloadingFileSize", get_m_curDownloadingFileSize, set_m_curDownloadingFileSize),
			new LuaField("m_nowDownloadingFilesSize", get_m_nowDownloadingFilesSize, set_m_nowDownloadingFilesSize),
			new LuaField("m_totalDownloadingFilesSize", get_m_totalDownloadingFilesSize, set_m_totalDownloadingFilesSize),
		};

		// The last argument registers object as the base type of the exposed library.
		LuaScriptMgr.RegisterLib(L, "ResMgr", typeof(ResMgr), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateResMgr(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which for this call is the number of
		// arguments passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only the no-argument form is accepted; passing any argument, such as ResMgr.New(1),
		// takes the error branch.
		if (count == 0)
		{
			ResMgr obj = new ResMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error on the calling script, and the return 0 only satisfies
			// the C# signature.
			LuaDLL.luaL_error(L, "invalid arguments to method: ResMgr.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Returning 1 tells Lua that exactly one value, the pushed Type, is the result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_www(IntPtr L)
	{
		// PushObject is used here because m_www is a reference object, while the number and bool
		// fields below go through Push.
		LuaScriptMgr.PushObject(L, ResMgr.m_www);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_timeOut(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_timeOut);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_isTimeOut(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_isTimeOut);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_index(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_index);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_count(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_count);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_curDownloadingFileSize(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_curDownloadingFileSize);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_nowDownloadingFilesSize(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_nowDownloadingFilesSize);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_totalDownloadingFilesSize(IntPtr L)
	{
		LuaScriptMgr.Push(L, ResMgr.m_totalDownloadingFilesSize);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_www(IntPtr L)
	{
		// The new value sits at stack slot 3, after the table and key that a field assignment
		// passes; if the object found there is not a WWW, the as cast stores null.
		ResMgr.m_www = LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.WWW)) as UnityEngine.WWW;
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_timeOut(IntPtr L)
	{
		// Lua numbers arrive as doubles, so the value is narrowed to float and can lose precision.
		ResMgr.m_timeOut = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_isTimeOut(IntPtr L)
	{
		// Setters return 0 because an assignment gives no value back to Lua.
		ResMgr.m_isTimeOut = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_index(IntPtr L)
	{
		// The int cast truncates toward zero, so assigning 2.9 from Lua stores 2 and assigning
		// -2.9 stores -2.
		ResMgr.m_index = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_count(IntPtr L)
	{
		ResMgr.m_count = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_curDownloadingFileSize(IntPtr L)
	{
		// The three size setters truncate the same way; a value past the int range does not keep
		// its size after the cast.
		ResMgr.m_curDownloadingFileSize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_nowDownloadingFilesSize(IntPtr L)
	{
		ResMgr.m_nowDownloadingFilesSize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_totalDownloadingFilesSize(IntPtr L)
	{
		ResMgr.m_totalDownloadingFilesSize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerConfig(IntPtr L)
	{
		// The argument count is checked before ResMgr is touched, so a call with extra arguments
		// never reaches GetServerConfig.
		LuaScriptMgr.CheckArgsCount(L, 0);
		ServerConfig o = ResMgr.GetServerConfig();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVersionConfig(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		VersionConfig o = ResMgr.GetVersionConfig();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseUIRes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		ResMgr.ReleaseUIRes();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseBundle(IntPtr L)
	{
		// Like ReleaseUIRes, this takes no arguments and pushes nothing, returning 0 results to
		// Lua.
		LuaScriptMgr.CheckArgsCount(L, 0);
		ResMgr.ReleaseBundle();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = ResMgr.LoadUI(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnabledBoxCollider(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The first argument is read as a Unity object of type GameObject; anything else becomes
		// null through the as cast before it is passed on.
		UnityEngine.GameObject arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		ResMgr.EnabledBoxCollider(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddToggleObjects(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both arguments go through GetUnityObject with their expected types, and each as cast
		// yields null on a mismatch.
		UIToggledObjects arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UIToggledObjects)) as UIToggledObjects;
		UnityEngine.GameObject arg1 = LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		ResMgr.AddToggleObjects(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResPath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string path = LuaScriptMgr.GetLuaString(L, 1);
		// The path string is passed through unchanged, and the string ResMgr returns is pushed as
		// the single result.
		string s = ResMgr.GetResPath(path);
		LuaScriptMgr.Push(L, s);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadPlayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = ResMgr.LoadPlayer(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadActor(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = ResMgr.LoadActor(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadUIAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UIAtlas o = ResMgr.LoadUIAtlas(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Texture o = ResMgr.LoadTexture(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadMaterial(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Material o = ResMgr.LoadMaterial(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAudio(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.AudioClip o = ResMgr.LoadAudio(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadLuaBytes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		byte[] o = ResMgr.LoadLuaBytes(name);
		// The byte array goes back through PushArray rather than Push, which is how byte results
		// are returned here, unlike LoadLua below, which pushes a string.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadLua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		// Same name argument as LoadLuaBytes, but the result is a string pushed with Push.
		string s = ResMgr.LoadLua(name);
		LuaScriptMgr.Push(L, s);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadResLua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		byte[] o = ResMgr.LoadResLua(name);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSDKConfig(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		string s = ResMgr.LoadSDKConfig(name);
		LuaScriptMgr.Push(L, s);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadRSAKey(IntPtr L)
	{
		// LoadRSAKey takes no name, so the argument count is checked against 0.
		LuaScriptMgr.CheckArgsCount(L, 0);
		string s = ResMgr.LoadRSAKey();
		LuaScriptMgr.Push(L, s);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadTable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		byte[] o = ResMgr.LoadTable(name);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSpawn(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = ResMgr.LoadSpawn(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = ResMgr.LoadCamera(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateRes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The returned enumerator is pushed without being advanced here, so stepping through it is
		// left to whoever receives it in Lua.
		System.Collections.IEnumerator o = ResMgr.UpdateRes();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DownloadRes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The second argument is truncated to int the same way the field setters do, so passing
		// 3.7 hands 3 to DownloadRes.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Collections.IEnumerator o = ResMgr.DownloadRes(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDownloadRes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string url = LuaScriptMgr.GetLuaString(L, 1);
		// As with UpdateRes, only the enumerator is created and returned; nothing in this wrapper
		// advances it.
		System.Collections.IEnumerator o = ResMgr.OnDownloadRes(url);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string strEffectPath = LuaScriptMgr.GetLuaString(L, 1);
		// Returns one result, the GameObject from LoadEffect, which reaches Lua as the value the
		// call yields.
		UnityEngine.GameObject o = ResMgr.LoadEffect(strEffectPath);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
