using System;
using LuaInterface;
using UnityEngine;

public class UIConfirmationBoxWrap
{
	private static Type classType = typeof(UIConfirmationBox);

	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("SetText", new LuaCSFunction(UIConfirmationBoxWrap.SetText)),
			new LuaMethod("Init", new LuaCSFunction(UIConfirmationBoxWrap.Init)),
			new LuaMethod("New", new LuaCSFunction(UIConfirmationBoxWrap._CreateUIConfirmationBox)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIConfirmationBoxWrap.GetClassType))
		};
		LuaField[] array2 = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UIConfirmationBox", typeof(UIConfirmationBox), array, array2, typeof(UIWindow));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIConfirmationBox(IntPtr L)
	{
		// New accepts no arguments; any argument at all is rejected.
		int num = LuaDLL.lua_gettop(L);
		if (num == 0)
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
		// Expects exactly self and the text; any other argument count raises a Lua error.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIConfirmationBox uIConfirmationBox = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		uIConfirmationBox.SetText(luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		// The overload is chosen by argument count alone, self included: four means two
		// VoidDelegate callbacks plus text, five means a Lua table, two untyped values and text.
		int num = LuaDLL.lua_gettop(L);
		if (num == 4)
		{
			UIConfirmationBox uIConfirmationBox = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
			UIEventListener.VoidDelegate ok = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UIEventListener.VoidDelegate));
			UIEventListener.VoidDelegate cancel = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
			string luaString = LuaScriptMgr.GetLuaString(L, 4);
			uIConfirmationBox.Init(ok, cancel, luaString);
			return 0;
		}
		if (num == 5)
		{
			UIConfirmationBox uIConfirmationBox2 = (UIConfirmationBox)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIConfirmationBox");
			// These arguments are passed through as Lua values rather than converted to delegates.
			LuaTable luaTable = LuaScriptMgr.GetLuaTable(L, 2);
			object varObject = LuaScriptMgr.GetVarObject(L, 3);
			object varObject2 = LuaScriptMgr.GetVarObject(L, 4);
			string luaString2 = LuaScriptMgr.GetLuaString(L, 5);
			uIConfirmationBox2.Init(luaTable, varObject, varObject2, luaString2);
			return 0;
		}
		// Any other count raises a Lua error, so the return below is never reached.
		LuaDLL.luaL_error(L, "invalid arguments to method: UIConfirmationBox.Init");
		return 0;
	}
}
