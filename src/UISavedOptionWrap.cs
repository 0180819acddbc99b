/*
 * Exposes UISavedOption to Lua scripts. Register passes LuaScriptMgr.RegisterLib the method
 * wrappers, a keyName getter and setter pair, and MonoBehaviour as the base type. Each wrapper
 * reads its arguments from the Lua stack at L, calls the matching member, and returns how many
 * values it pushed back.
 */
using System;
using LuaInterface;

public class UISavedOptionWrap
{
	public UISavedOptionWrap()
	{
	}

	/// <summary>
	/// Cached once and pushed by GetClassType.
	/// </summary>
	private static System.Type classType = typeof(UISavedOption);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SaveSelection", SaveSelection),
			new LuaMethod("SaveState", SaveState),
			new LuaMethod("SaveProgress", SaveProgress),
			new LuaMethod("New", _CreateUISavedOption),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("keyName", get_keyName, set_keyName),
		};

		LuaScriptMgr.RegisterLib(L, "UISavedOption", typeof(UISavedOption), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUISavedOption(IntPtr L)
	{
		// New only raises a Lua error, so scripts cannot create a UISavedOption through this
		// table.
		LuaDLL.luaL_error(L, "UISavedOption class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UISavedOption obj = (UISavedOption)o;

		if (obj == null)
		{
			// When slot 1 yields no UISavedOption, its Lua type picks the message: a table is
			// reported as an unknown member, anything else as indexing nil.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name keyName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index keyName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.keyName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UISavedOption obj = (UISavedOption)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name keyName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index keyName on a nil value");
			}
		}

		// The new value is read from stack slot 3, not slot 2.
		obj.keyName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveSelection(IntPtr L)
	{
		// Exactly one argument, the object itself, is accepted; the type name is passed to
		// GetUnityObjectSelf alongside slot 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UISavedOption obj = (UISavedOption)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UISavedOption");
		obj.SaveSelection();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveState(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UISavedOption obj = (UISavedOption)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UISavedOption");
		obj.SaveState();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveProgress(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UISavedOption obj = (UISavedOption)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UISavedOption");
		obj.SaveProgress();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's equality operator. Any argument that is not a Unity object
		// becomes null through the as cast, so two such arguments compare equal and push true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
