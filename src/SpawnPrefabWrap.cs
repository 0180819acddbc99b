/*
 * Exposes the SpawnPrefab component to Lua through LuaInterface, in the same form as the
 * SpawnGroup wrapper: Register publishes "New", "GetClassType" and "__eq" plus three fields, with
 * MonoBehaviour as the base type. Each field accessor reads the target from stack index 1, raises
 * a Lua error when it is not a SpawnPrefab, then pushes the member or assigns it from stack index
 * 3. The Start field holds a SpawnGroup, so scripts can go from a SpawnPrefab to its first group
 * and follow that group's Next field.
 */
using System;
using LuaInterface;

public class SpawnPrefabWrap
{
	static Type classType = typeof(SpawnPrefab);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateSpawnPrefab),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Start", get_Start, set_Start),
			new LuaField("HeroPosition", get_HeroPosition, set_HeroPosition),
			new LuaField("Curve", get_Curve, set_Curve),
		};

		// Registers the Lua name "SpawnPrefab" with the methods and fields built above, passing
		// MonoBehaviour as the base type.
		LuaScriptMgr.RegisterLib(L, "SpawnPrefab", typeof(SpawnPrefab), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSpawnPrefab(IntPtr L)
	{
		// Scripts cannot create a SpawnPrefab; calling New always raises this error.
		LuaDLL.luaL_error(L, "SpawnPrefab class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Start(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			// A plain Lua table at index 1 reports an unknown member; nil or another non-table
			// value reports indexing a nil value.
			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Start");
			else
				LuaDLL.luaL_error(L, "attempt to index Start on a nil value");
		}

		// Pushes the SpawnGroup referenced by Start, giving Lua access to it through the
		// SpawnGroup wrapper's fields.
		LuaScriptMgr.Push(L, obj.Start);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeroPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name HeroPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index HeroPosition on a nil value");
		}

		LuaScriptMgr.Push(L, obj.HeroPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Curve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Curve");
			else
				LuaDLL.luaL_error(L, "attempt to index Curve on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Curve);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Start(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Start");
			else
				LuaDLL.luaL_error(L, "attempt to index Start on a nil value");
		}

		// The assigned value sits at stack index 3, after the object and the key, and is converted
		// to a SpawnGroup.
		obj.Start = (SpawnGroup)LuaScriptMgr.GetUnityObject(L, 3, typeof(SpawnGroup));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HeroPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name HeroPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index HeroPosition on a nil value");
		}

		obj.HeroPosition = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Curve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnPrefab obj = (SpawnPrefab)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Curve");
			else
				LuaDLL.luaL_error(L, "attempt to index Curve on a nil value");
		}

		// Curve is read from index 3 as a CameraCurve and cast to that type; nothing is pushed, so
		// the setter returns 0.
		obj.Curve = (CameraCurve)LuaScriptMgr.GetUnityObject(L, 3, typeof(CameraCurve));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null here, and the comparison below then
		// uses Unity's overloaded equality.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
