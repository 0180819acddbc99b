/*
 * Exposes UIDragDropContainer to Lua with MonoBehaviour as its base type and a single readable and
 * writable field, reparentTarget. New raises an error rather than building an instance. The getter
 * and setter share the same guard: they take the component from stack slot 1. If none is found,
 * they raise an error worded by the Lua type of that slot. __eq compares both operands as Unity
 * objects.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIDragDropContainerWrap
{
	private static Type classType = typeof(UIDragDropContainer);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UIDragDropContainerWrap._CreateUIDragDropContainer)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIDragDropContainerWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UIDragDropContainerWrap.Lua_Eq))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("reparentTarget", new LuaCSFunction(UIDragDropContainerWrap.get_reparentTarget), new LuaCSFunction(UIDragDropContainerWrap.set_reparentTarget))
		};
		LuaScriptMgr.RegisterLib(L, "UIDragDropContainer", typeof(UIDragDropContainer), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIDragDropContainer(IntPtr L)
	{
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
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragDropContainer obj = (UIDragDropContainer)o;
		// A table in slot 1 yields an unknown-member error, while nil or any other value yields
		// the nil-index error.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reparentTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reparentTarget on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.reparentTarget);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_reparentTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIDragDropContainer obj = (UIDragDropContainer)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reparentTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reparentTarget on a nil value");
			}
		}
		// Slot 3 holds the assigned value, which must convert to a Transform. The setter pushes
		// nothing and returns 0.
		obj.reparentTarget = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any non-Unity value into null, so the result rests on Unity's ==
		// operator, under which a destroyed object equals null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
