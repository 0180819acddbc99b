/*
 * Exposes UICenterOnClick to Lua as a library that is registered with MonoBehaviour as its base
 * type and has no fields. Register builds the method table. New only raises an error, GetClassType
 * returns the cached Type, and __eq compares two values as Unity objects.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UICenterOnClickWrap
{
	private static Type classType = typeof(UICenterOnClick);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UICenterOnClickWrap._CreateUICenterOnClick)),
			new LuaMethod("GetClassType", new LuaCSFunction(UICenterOnClickWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UICenterOnClickWrap.Lua_Eq))
		};
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UICenterOnClick", typeof(UICenterOnClick), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUICenterOnClick(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UICenterOnClick class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UICenterOnClickWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// A value that isn't a UnityEngine.Object becomes null through the as cast. Unity's
		// overloaded == then decides the result, so a destroyed object compares equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
