/*
 * Exposes UIConfirmationBox to Lua as a library with UIWindow as its base type. Each Lua call
 * reaches one static callback. The callback reads its arguments off the Lua stack by position,
 * with the instance in slot 1, and forwards them to the matching UIConfirmationBox method. It
 * returns how many results it pushed. New builds an instance with the parameterless constructor,
 * and Init picks one of two overloads by argument count.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIConfirmationBoxWrap
{
	private static Type classType = typeof(UIConfirmationBox);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetText", new LuaCSFunction(UIConfirmationBoxWrap.SetText)),
			new LuaMethod("Init", new LuaCSFunction(UIConfirmationBoxWrap.Init)),
			new LuaMethod("New", new LuaCSFunction(UIConfirmationBoxWrap._CreateUIConfirmationBox)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIConfirmationBoxWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UIConfirmationBox", typeof(UIConfirmationBox), regs, fields, typeof(UIWindow));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIConfirmationBox(IntPtr L)
	{
		// lua_gettop gives the argument count. Only a call with no arguments builds an object; any
		// other count raises the error below.
		int count = LuaDLL.lua_gettop(L);
		if (count == 0)
		{
			UIConfirmationBox obj = new UIConfirmationBox();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: UIConfirmationBox.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIConfirmationBoxWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetText(IntPtr L)
	{
		// Expects exactly the instance and one string. Nothing is pushed, so the Lua call returns
		// no values.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIConfirmationBox obj = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetText(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		// Four slots mean self, two UIEventListener.VoidDelegate values and a string, as in
		// box:Init(onYes, onNo, text).
		if (count == 4)
		{
			UIConfirmationBox obj = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
			UIEventListener.VoidDelegate arg0 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UIEventListener.VoidDelegate));
			UIEventListener.VoidDelegate arg1 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
			string arg2 = LuaScriptMgr.GetLuaString(L, 4);
			obj.Init(arg0, arg1, arg2);
			return 0;
		}
		// Five slots select the other overload: a Lua table, two values of any type and a string.
		// Any other count ends in the error below.
		if (count == 5)
		{
			UIConfirmationBox obj = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
			LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
			object arg1 = LuaScriptMgr.GetVarObject(L, 3);
			object arg2 = LuaScriptMgr.GetVarObject(L, 4);
			string arg3 = LuaScriptMgr.GetLuaString(L, 5);
			obj.Init(arg0, arg1, arg2, arg3);
			return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: UIConfirmationBox.Init");
		return 0;
	}
}
