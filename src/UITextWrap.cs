/*
 * Exposes UIText to Lua as "UIText", passing UIWindow as its base type, with New, GetClassType and
 * Init callbacks. Each callback reads its arguments off the Lua stack and returns how many results
 * it pushed.
 */
using UnityEngine;
using LuaInterface;


public class UITextWrap
{
	public UITextWrap() { }
	private static System.Type classType = typeof(UIText);
	
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] m_methods = new LuaMethod[]{
			new LuaMethod("Init", Init),
			new LuaMethod("New", _CreateUIText),
			new LuaMethod("GetClassType", GetClassType),
		};
		
		LuaField[] m_fields = new LuaField[]{
		};
		
		LuaScriptMgr.RegisterLib(L, "UIText", typeof(UIText), m_methods, m_fields, typeof(UIWindow));
	}
	
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIText(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		
		// New takes no arguments; passing any raises a Lua error.
		if(count == 0)
		{
			UIText obj = new UIText();
			LuaScriptMgr.PushObject(L,obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: UIText.New");
			return 0;
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		// Stack slot 1 holds the UIText itself, then a table, a string and a number.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UIText obj = (UIText)LuaScriptMgr.GetNetObjectSelf(L, 1, "UIText");
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The cast truncates toward zero, so 2.7 becomes 2.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.Init(arg0,arg1,arg2);
		return 0;
	}
}
