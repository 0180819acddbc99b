/*
 * Exposes CameraCurve to Lua scripts. Register hands a method table and a field table to
 * LuaScriptMgr.RegisterLib, and each entry points at one of the static callbacks below. Every
 * accessor takes the target instance from stack slot 1 and shares the same null check, which
 * raises a Lua error. Getters push one value and return 1. Setters read the new value from slot 3
 * and return 0.
 */
using System;
using LuaInterface;

public class CameraCurveWrap
{
	public CameraCurveWrap()
    {
        
    }
	/// <summary>
	/// Cached once so that GetClassType can push the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(CameraCurve);
	public static void Register(IntPtr L)
	{
		// "New" builds an instance, and "__eq" gives Lua's == operator the comparison in Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateCameraCurve),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("RotateTo", get_RotateTo, set_RotateTo),
			new LuaField("CurveRotate", get_CurveRotate, set_CurveRotate),
			new LuaField("DistanceTo", get_DistanceTo, set_DistanceTo),
			new LuaField("CurveDistance", get_CurveDistance, set_CurveDistance),
			new LuaField("Duration", get_Duration, set_Duration),
		};

		// Registers the class under the Lua name "CameraCurve" and passes
		// UnityEngine.ScriptableObject as its base type.
		LuaScriptMgr.RegisterLib(L, "CameraCurve", typeof(CameraCurve), regs, fields, typeof(UnityEngine.ScriptableObject));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCameraCurve(IntPtr L)
	{
		// New accepts only an empty argument list. A call such as New(1) has count 1, so it skips
		// the constructor and reaches luaL_error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			CameraCurve obj = new CameraCurve();
			LuaScriptMgr.Push(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: CameraCurve.New");
		return 0;
	}

	/// <summary>
	/// Push the type to lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RotateTo(IntPtr L)
	{
		// Slot 1 holds the object being indexed. GetLuaObject's result is cast directly, so a null
		// result gives a null obj rather than a cast failure.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		// The error message depends on what sat in slot 1. A table that is not a CameraCurve
		// reports an unknown member, and anything else is reported as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name RotateTo");
			else
				LuaDLL.luaL_error(L, "attempt to index RotateTo on a nil value");
		}

		// RotateTo is pushed with Push, and its setter reads it back with GetVector3. The two
		// curve getters use PushObject instead, for AnimationCurve references.
		LuaScriptMgr.Push(L, obj.RotateTo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurveRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurveRotate");
			else
				LuaDLL.luaL_error(L, "attempt to index CurveRotate on a nil value");
		}

		// The pushed AnimationCurve refers to the instance's own curve, not a snapshot of it.
		LuaScriptMgr.PushObject(L, obj.CurveRotate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DistanceTo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name DistanceTo");
			else
				LuaDLL.luaL_error(L, "attempt to index DistanceTo on a nil value");
		}

		LuaScriptMgr.Push(L, obj.DistanceTo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurveDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurveDistance");
			else
				LuaDLL.luaL_error(L, "attempt to index CurveDistance on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.CurveDistance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Duration");
			else
				LuaDLL.luaL_error(L, "attempt to index Duration on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Duration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RotateTo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name RotateTo");
			else
				LuaDLL.luaL_error(L, "attempt to index RotateTo on a nil value");
		}

		// The new value is read from slot 3, and slot 2 is left unread by every setter here.
		obj.RotateTo = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CurveRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurveRotate");
			else
				LuaDLL.luaL_error(L, "attempt to index CurveRotate on a nil value");
		}

		// GetNetObject is asked for an AnimationCurve, and its result is cast to that type before
		// being stored.
		obj.CurveRotate = (UnityEngine.AnimationCurve)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimationCurve));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DistanceTo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name DistanceTo");
			else
				LuaDLL.luaL_error(L, "attempt to index DistanceTo on a nil value");
		}

		// GetNumber yields a double that is narrowed to float. For example, 0.1 is stored as the
		// nearest float value, about 0.100000001.
		obj.DistanceTo = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CurveDistance(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name CurveDistance");
			else
				LuaDLL.luaL_error(L, "attempt to index CurveDistance on a nil value");
		}

		obj.CurveDistance = (UnityEngine.AnimationCurve)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimationCurve));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CameraCurve obj = (CameraCurve)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Duration");
			else
				LuaDLL.luaL_error(L, "attempt to index Duration on a nil value");
		}

		// Duration follows the same double-to-float narrowing as DistanceTo.
		obj.Duration = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        // __eq must receive exactly two operands.
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The `as` cast turns any value that is not a UnityEngine.Object into null. Two such
        // values therefore both become null and compare as equal.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // The comparison is made on UnityEngine.Object references, so it uses UnityEngine.Object's
        // == operator rather than plain reference equality.
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
