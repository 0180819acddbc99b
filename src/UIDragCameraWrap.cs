using System;
using LuaInterface;
using UnityEngine;

public class UIDragCameraWrap
{
	private static Type classType = typeof(UIDragCamera);

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UIDragCameraWrap._CreateUIDragCamera)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIDragCameraWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIDragCameraWrap.Lua_Eq))
		};
		LuaField[] array2 = new LuaField[]
		{
			new LuaField("draggableCamera", new LuaCSFunction(UIDragCameraWrap.get_draggableCamera), new LuaCSFunction(UIDragCameraWrap.set_draggableCamera))
		};
		LuaScriptMgr.RegisterLib(L, "UIDragCamera", typeof(UIDragCamera), array, array2, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIDragCamera(IntPtr L)
	{
		// Components are not created with new, so New always raises a Lua error.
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
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragCamera uIDragCamera = (UIDragCamera)obj;
		// A null self means either an unknown field on a Lua table or indexing nil. luaL_error
		// does not return, so the Push below runs only with a real component.
		if (uIDragCamera == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name draggableCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index draggableCamera on a nil value");
			}
		}
		LuaScriptMgr.Push(L, uIDragCamera.draggableCamera);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_draggableCamera(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragCamera uIDragCamera = (UIDragCamera)obj;
		if (uIDragCamera == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name draggableCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index draggableCamera on a nil value");
			}
		}
		// Field assignment arrives as object, key, value, so the new value is at index 3, not 2.
		uIDragCamera.draggableCamera = (UIDraggableCamera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIDraggableCamera));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Non-Unity values become null, so two of them compare equal; a destroyed object also
		// equals null under Unity's ==.
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool b = x == y;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
