/*
 * Binds the Billboard class to Lua as a library named Billboard, whose methods and properties act
 * on a Billboard passed as the first stack value. Register gives Follow, Target, Board and
 * IsEnable no setter, so Lua can read but not assign them, while IsNeedFollow, m_prefabName and
 * m_random are read-write. Property callbacks look up the object at slot 1 and raise a Lua error
 * when it does not resolve. Method callbacks check the exact argument count, self included, before
 * calling into Billboard.
 */
using System;
using LuaInterface;

public class BillboardWrap
{
	public BillboardWrap()
	{}

	static Type classType = typeof(Billboard);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Disable", Disable),
			new LuaMethod("Init", Init),
			new LuaMethod("OnUpdate", OnUpdate),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("New", _CreateBillboard),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Follow", get_Follow, null),
			new LuaField("IsNeedFollow", get_IsNeedFollow, set_IsNeedFollow),
			new LuaField("m_prefabName", get_m_prefabName, set_m_prefabName),
			new LuaField("m_random", get_m_random, set_m_random),
			new LuaField("Target", get_Target, null),
			new LuaField("Board", get_Board, null),
			new LuaField("IsEnable", get_IsEnable, null),
		};

		LuaScriptMgr.RegisterLib(L, "Billboard", typeof(Billboard), regs, fields, typeof(object));
	}

	/// <summary>
	/// New accepts no arguments; any call that passes arguments ends in a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBillboard(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Billboard obj = new Billboard();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Billboard.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Slot 1 holds the indexed value, and when it does not resolve to a Billboard the error text
	/// depends on its Lua type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Follow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		// A table gets the unknown-member message and anything else gets the nil-index message, so
		// a script sees which of the two mistakes it made.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Follow");
			else
				LuaDLL.luaL_error(L, "attempt to index Follow on a nil value");
		}

		// The cast to UnityEngine.Object selects the Push overload for Unity objects.
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.Follow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsNeedFollow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsNeedFollow");
			else
				LuaDLL.luaL_error(L, "attempt to index IsNeedFollow on a nil value");
		}

		LuaScriptMgr.Push(L, obj.IsNeedFollow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_prefabName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_prefabName");
			else
				LuaDLL.luaL_error(L, "attempt to index m_prefabName on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_prefabName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_random(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_random");
			else
				LuaDLL.luaL_error(L, "attempt to index m_random on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_random);
		return 1;
	}

	/// <summary>
	/// Cast to UnityEngine.Object for the same reason as in get_Follow.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Target(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Target");
			else
				LuaDLL.luaL_error(L, "attempt to index Target on a nil value");
		}

		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.Target);
		return 1;
	}

	/// <summary>
	/// Board is read-only from Lua and is pushed through the Unity-object overload, like Follow and
	/// Target.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Board(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Board");
			else
				LuaDLL.luaL_error(L, "attempt to index Board on a nil value");
		}

		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.Board);
		return 1;
	}

	/// <summary>
	/// IsEnable has no setter in Register, so this getter is Lua's only access to it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsEnable(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsEnable");
			else
				LuaDLL.luaL_error(L, "attempt to index IsEnable on a nil value");
		}

		LuaScriptMgr.Push(L, obj.IsEnable);
		return 1;
	}

	/// <summary>
	/// Setters take the new value from slot 3, after the object and the key, then convert it to a
	/// boolean and store it on the Billboard.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsNeedFollow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsNeedFollow");
			else
				LuaDLL.luaL_error(L, "attempt to index IsNeedFollow on a nil value");
		}

		obj.IsNeedFollow = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// Converts slot 3 with GetString, whereas Init reads its string argument with GetLuaString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_prefabName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_prefabName");
			else
				LuaDLL.luaL_error(L, "attempt to index m_prefabName on a nil value");
		}

		obj.m_prefabName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Same layout as set_IsNeedFollow: the object is at slot 1 and the boolean value at slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_random(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Billboard obj = (Billboard)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_random");
			else
				LuaDLL.luaL_error(L, "attempt to index m_random on a nil value");
		}

		obj.m_random = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	/// <summary>
	/// The count of 1 covers only the Billboard itself, which GetNetObjectSelf checks against the
	/// name Billboard before Disable runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Disable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Billboard obj = (Billboard)LuaScriptMgr.GetNetObjectSelf(L, 1, "Billboard");
		obj.Disable();

		return 0;
	}

	/// <summary>
	/// Five stack values are the Billboard plus four arguments: a GameObject, a Camera, a string
	/// and a boolean. They are read from slots 2 through 5 and passed to Init in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		Billboard obj = (Billboard)LuaScriptMgr.GetNetObjectSelf(L, 1, "Billboard");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		UnityEngine.Camera arg1 = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		bool arg3 = LuaScriptMgr.GetBoolean(L, 5);
		obj.Init(arg0, arg1, arg2, arg3);

		return 0;
	}

	/// <summary>
	/// Takes only the Billboard and pushes nothing, so the Lua call yields no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Billboard obj = (Billboard)LuaScriptMgr.GetNetObjectSelf(L, 1, "Billboard");
		obj.OnUpdate();

		return 0;
	}

	/// <summary>
	/// Same shape as OnUpdate: a single self argument and no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Billboard obj = (Billboard)LuaScriptMgr.GetNetObjectSelf(L, 1, "Billboard");
		obj.Destroy();

		return 0;
	}
}
