/*
 * Exposes UIDragCamera to Lua with MonoBehaviour as its base type, plus a draggableCamera field
 * backed by a getter and a setter callback. New only raises an error. Both accessors take the
 * component from stack slot 1. When it is missing, they raise an error whose text depends on what
 * slot 1 holds. __eq compares two values as Unity objects.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIDragCameraWrap
{
	private static Type classType = typeof(UIDragCamera);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UIDragCameraWrap._CreateUIDragCamera)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIDragCameraWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIDragCameraWrap.Lua_Eq))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("draggableCamera", new LuaCSFunction(UIDragCameraWrap.get_draggableCamera), new LuaCSFunction(UIDragCameraWrap.set_draggableCamera))
		};
		LuaScriptMgr.RegisterLib(L, "UIDragCamera", typeof(UIDragCamera), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIDragCamera(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UIDragCamera class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIDragCameraWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_draggableCamera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragCamera obj = (UIDragCamera)o;
		// When slot 1 gives no object, a table there means the name isn't a known member. Anything
		// else is reported as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name draggableCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index draggableCamera on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.draggableCamera);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_draggableCamera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragCamera obj = (UIDragCamera)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name draggableCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index draggableCamera on a nil value");
			}
		}
		// The new value is read from slot 3 and must convert to a UIDraggableCamera. The setter
		// pushes nothing and returns 0.
		obj.draggableCamera = (UIDraggableCamera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIDraggableCamera));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that aren't a UnityEngine.Object become null, and Unity's == counts a destroyed
		// object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
