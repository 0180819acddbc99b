using System;
using LuaInterface;
using UnityEngine;

public class UIDragDropContainerWrap
{
	private static Type classType = typeof(UIDragDropContainer);

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UIDragDropContainerWrap._CreateUIDragDropContainer)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIDragDropContainerWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIDragDropContainerWrap.Lua_Eq))
		};
		LuaField[] array2 = new LuaField[]
		{
			new LuaField("reparentTarget", new LuaCSFunction(UIDragDropContainerWrap.get_reparentTarget), new LuaCSFunction(UIDragDropContainerWrap.set_reparentTarget))
		};
		LuaScriptMgr.RegisterLib(L, "UIDragDropContainer", typeof(UIDragDropContainer), array, array2, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIDragDropContainer(IntPtr L)
	{
		// Components are not created with new; New always raises a Lua error.
		LuaDLL.luaL_error(L, "UIDragDropContainer class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIDragDropContainerWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_reparentTarget(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragDropContainer uIDragDropContainer = (UIDragDropContainer)obj;
		// A table self means the name is not a member; anything else means nil was indexed.
		// luaL_error does not return, so the read below never sees null.
		if (uIDragDropContainer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reparentTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reparentTarget on a nil value");
			}
		}
		LuaScriptMgr.Push(L, uIDragDropContainer.reparentTarget);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_reparentTarget(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragDropContainer uIDragDropContainer = (UIDragDropContainer)obj;
		if (uIDragDropContainer == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reparentTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reparentTarget on a nil value");
			}
		}
		// The value sits at index 3 because field assignment passes object, key and value.
		uIDragDropContainer.reparentTarget = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both sides go through UnityEngine.Object ==, so non-Unity values and destroyed objects
		// all count as null.
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool b = x == y;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
