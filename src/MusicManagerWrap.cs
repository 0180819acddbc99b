/// <summary>
/// Exposes the static MusicManager API to Lua as a library named "MusicManager". Register builds a
/// table of Lua-callable functions and hands it to LuaScriptMgr.RegisterLib with MusicManager as
/// the type and MonoBehaviour as the base. Each callback follows the Lua C-function rule: it reads
/// its arguments from the stack of state L, checks their count or types, forwards them to
/// MusicManager, and returns the number of values it pushed back. Play is the one callback that
/// picks between two C# overloads by checking argument types; "New" exists only to raise an error.
/// </summary>
public class MusicManagerWrap
{
	public MusicManagerWrap()
	{
	}

	/// <summary>
	/// Cached once; GetClassType pushes this same Type on every call.
	/// </summary>
	static System.Type classType = typeof(MusicManager);

	public static void Register(System.IntPtr L)
	{
		// Each entry binds a Lua-visible name to a callback; "__eq" is the metamethod name Lua
		// uses for the == operator.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetMusicEmitter", new LuaInterface.LuaCSFunction(GetMusicEmitter)),
			new LuaMethod("GetMusicPlayer", new LuaInterface.LuaCSFunction(GetMusicPlayer)),
			new LuaMethod("Play", new LuaInterface.LuaCSFunction(Play)),
			new LuaMethod("SetLoop", new LuaInterface.LuaCSFunction(SetLoop)),
			new LuaMethod("Pause", new LuaInterface.LuaCSFunction(Pause)),
			new LuaMethod("Unpause", new LuaInterface.LuaCSFunction(Unpause)),
			new LuaMethod("Stop", new LuaInterface.LuaCSFunction(Stop)),
			new LuaMethod("SetVolume", new LuaInterface.LuaCSFunction(SetVolume)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateMusicManager)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
			new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq)),
		};

		// No fields or properties are exposed, so an empty array is passed.
		LuaField[] fields = new LuaField[0];

		LuaScriptMgr.RegisterLib(L, "MusicManager", typeof(MusicManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateMusicManager(System.IntPtr L)
	{
		// MusicManager is used only through static calls here, so creating one from Lua raises an
		// error.
		LuaInterface.LuaDLL.luaL_error(L, "MusicManager class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetMusicEmitter(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		UnityEngine.GameObject o = MusicManager.GetMusicEmitter();
		// The cast selects the Push overload for Unity objects.
		LuaScriptMgr.Push(L, (UnityEngine.Object)o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetMusicPlayer(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MusicPlayer o = MusicManager.GetMusicPlayer();
		LuaScriptMgr.Push(L, (UnityEngine.Object)o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// Overloads are tried in order, so a string first argument takes this branch. For example,
		// Play("theme", 1, 0.5) calls the string overload, while a clip in slot 1 falls through to
		// the next check.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(string), typeof(float), typeof(float)))
		{
			string arg0 = LuaScriptMgr.GetString(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			MusicManager.Play(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.AudioClip), typeof(float), typeof(float)))
		{
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)LuaScriptMgr.GetLuaObject(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			MusicManager.Play(arg0, arg1, arg2);
			return 0;
		}
		// Reached for any other argument count or type mix, such as two arguments.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: MusicManager.Play");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLoop(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		bool arg0 = LuaScriptMgr.GetBoolean(L, 1);
		MusicManager.SetLoop(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Pause(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MusicManager.Pause();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Unpause(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MusicManager.Unpause();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNumber reads slot 1 as a number, and the result is narrowed to float.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		MusicManager.Stop(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetVolume(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		MusicManager.SetVolume(arg0, arg1);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The `as` casts turn any argument that is not a UnityEngine.Object into null, so two such
		// values compare equal. Because both variables are typed UnityEngine.Object, == uses
		// Unity's equality rather than plain reference equality.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
