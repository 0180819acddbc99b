/*
 * Exposes UIConnect to Lua with UIWindow as its base type. It offers only New, which builds an
 * instance when called with no arguments, and GetClassType, which returns the cached Type.
 */
using System;
using LuaInterface;

public class UIConnectWrap
{
	private static Type classType = typeof(UIConnect);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(UIConnectWrap._CreateUIConnect)),
			new LuaMethod("GetClassType", new LuaCSFunction(UIConnectWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UIConnect", typeof(UIConnect), regs, fields, typeof(UIWindow));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIConnect(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		// Any argument at all makes New raise an error instead of returning an object.
		if (count == 0)
		{
			UIConnect obj = new UIConnect();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: UIConnect.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIConnectWrap.classType);
		return 1;
	}
}
