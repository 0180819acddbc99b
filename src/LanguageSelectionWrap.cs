/// <summary>
/// Registers LanguageSelection with Lua as the library "LanguageSelection", based on MonoBehaviour,
/// exposing a New that only raises an error, GetClassType, and an __eq comparison.
/// </summary>
public class LanguageSelectionWrap {
	public LanguageSelectionWrap() {
	}
	private static System.Type classType = typeof(LanguageSelection);
	public static void Register(System.IntPtr L) {
        LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateLanguageSelection)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
			new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))
		};
        LuaField[] fields = new LuaField[0];
        LuaScriptMgr.RegisterLib(L, "LanguageSelection", typeof(LanguageSelection), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLanguageSelection(System.IntPtr L) {
        // Lua scripts therefore cannot create instances through New.
        LuaInterface.LuaDLL.luaL_error(L, "LanguageSelection class does not have a constructor function");
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		// The return value tells Lua how many results were pushed, here the one Type.
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast gives null for any argument that is not a UnityEngine.Object.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
		// null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
