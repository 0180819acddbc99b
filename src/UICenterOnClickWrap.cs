using System;
using LuaInterface;
using UnityEngine;

public class UICenterOnClickWrap
{
	private static Type classType = typeof(UICenterOnClick);

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UICenterOnClickWrap._CreateUICenterOnClick)),
			new LuaMethod("GetClassType", new LuaCSFunction(UICenterOnClickWrap.GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(UICenterOnClickWrap.Lua_Eq))
		};
		LuaField[] array2 = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UICenterOnClick", typeof(UICenterOnClick), array, array2, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUICenterOnClick(IntPtr L)
	{
		// Components are not created with new, so New always raises a Lua error instead of
		// returning an object.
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
		// Non-Unity values become null here, so two of them compare equal; Unity's == also counts
		// a destroyed object as null.
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool b = x == y;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
